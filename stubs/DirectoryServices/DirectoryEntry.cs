// Stand-in for System.DirectoryServices' WinNT provider (Windows only; Mono's
// System.DirectoryServices knows LDAP only), with the members the project's code calls:
// BaseSettings.GetUserNames lists the local accounts through "WinNT://<machine>,computer".
//
// Rules:
// - new DirectoryEntry("WinNT://<this machine>,computer") is the machine; any other path throws
//   NotSupportedException when its children are read.
// - The machine's Children are its local accounts: one entry per line of /etc/passwd, named by
//   the account's login name, SchemaClassName "User", in file order.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        private readonly string path;

        public DirectoryEntry(string path)
        {
            this.path = path;
        }

        private DirectoryEntry(string path, string name, string schemaClassName)
        {
            this.path = path;
            this.Name = name;
            this.SchemaClassName = schemaClassName;
        }

        public string Name { get; private set; }

        public string SchemaClassName { get; private set; }

        public DirectoryEntries Children
        {
            get
            {
                if (!string.Equals(this.path, string.Format("WinNT://{0},computer", Environment.MachineName), StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException("The directory stand-in knows only WinNT://<this machine>,computer: " + this.path);
                }

                List<DirectoryEntry> users = new List<DirectoryEntry>();
                foreach (string line in File.ReadAllLines("/etc/passwd"))
                {
                    string[] fields = line.Split(':');
                    if (fields.Length > 1 && fields[0].Length > 0 && !fields[0].StartsWith("#"))
                    {
                        users.Add(new DirectoryEntry(string.Format("WinNT://{0}/{1}", Environment.MachineName, fields[0]), fields[0], "User"));
                    }
                }
                return new DirectoryEntries(users);
            }
        }

        public void Dispose()
        {
        }
    }

    public class DirectoryEntries : IEnumerable
    {
        private readonly List<DirectoryEntry> entries;

        internal DirectoryEntries(List<DirectoryEntry> entries)
        {
            this.entries = entries;
        }

        public IEnumerator GetEnumerator()
        {
            return this.entries.GetEnumerator();
        }
    }
}
