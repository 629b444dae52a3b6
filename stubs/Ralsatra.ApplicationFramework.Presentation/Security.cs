// Stand-in for the host framework's security layer: application modes, sessions and the user (Ralsatra.MitavikAuth.Model.UserInfo).
using System;

namespace Ralsatra.ApplicationFramework.Foundation.Security
{
    /// <summary>The application's modes: closed (IVD) and user-defined tests (research).</summary>
    public static class ApplicationModes
    {
        public static readonly ApplicationMode Closed = new ApplicationMode("Closed");

        public static readonly ApplicationMode UserDefinedTest = new ApplicationMode("UserDefinedTest");
    }

    /// <summary>The mode the application runs in (e.g. IVD or research); worklists and profiles belong to one mode.</summary>
    [Serializable]
    public sealed class ApplicationMode : IEquatable<ApplicationMode>
    {
        public ApplicationMode(string name)
        {
            this.Name = name;
        }

        /// <summary>For XML serialization (worklist files).</summary>
        private ApplicationMode()
        {
        }

        public string Name { get; set; }

        public bool Equals(ApplicationMode other)
        {
            return other != null && string.Equals(this.Name, other.Name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ApplicationMode);
        }

        public override int GetHashCode()
        {
            return this.Name == null ? 0 : this.Name.GetHashCode();
        }

        public static bool operator ==(ApplicationMode left, ApplicationMode right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(ApplicationMode left, ApplicationMode right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

namespace Ralsatra.MitavikAuth.Model
{
    /// <summary>A user known to the host's user management.</summary>
    [Serializable]
    public class UserInfo
    {
        public UserInfo()
        {
        }

        public UserInfo(string userName)
        {
            this.UserName = userName;
        }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>A service technician's account rather than a lab user's.</summary>
        public bool IsServiceUser { get; set; }
    }
}

namespace Ralsatra.MitavikAuth.Services
{
    /// <summary>The application's security configuration: which application and version the users sign in to.</summary>
    public interface ISecurityConfiguration
    {
        string ApplicationVersion { get; }
    }

    public class SecurityConfiguration : ISecurityConfiguration
    {
        public SecurityConfiguration(string applicationVersion)
        {
            this.ApplicationVersion = applicationVersion;
        }

        public string ApplicationVersion { get; private set; }
    }
}
