// Stand-in for the Windows Installer's managed API (Microsoft.Deployment.WindowsInstaller): only the members 001 calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class Session
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        // Like Windows Installer, a property never set reads as an empty string.
        public string this[string property]
        {
            get { return properties.TryGetValue(property, out string value) ? value : string.Empty; }
            set { properties[property] = value; }
        }

        public void Log(string msg)
        {
            Console.WriteLine(msg);
        }
    }

    public enum ActionResult
    {
        Success,
        Failure,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }
}
