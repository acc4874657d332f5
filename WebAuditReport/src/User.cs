/*
 * Represents a user by name, type and numeric id.
 */
using System;

namespace WebAuditReport
{
    internal class User
    {
        public UserType type;
        public string name;
        /// <summary>
        /// Shared by all instances to assign random ids.
        /// </summary>
        private static Random rand = new Random();
        public readonly int id;


        public User()
        {
            this.type = UserType.OBNEVIO_USER;
            this.id = rand.Next();
        }

        public User(string name)
            : this()
        {
            this.name = name;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so type keeps its default enum
        /// value.
        /// </summary>
        public User(String name, int id)
        {
            this.name = name;
            this.id = id;
        }

        public override string ToString()
        {
            return this.name;
        }

    }
}
