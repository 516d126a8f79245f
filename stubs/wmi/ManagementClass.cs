// Stand-in for the part of System.Management (WMI) that 009's LicenceController.GetSystemID calls.
// WMI is a Windows service, and Mono's System.Management throws NotImplementedException. This
// assembly has the name, version, public key and member shapes of the framework's reference
// assembly, so Mono binds the program's reference to it when its folder is on MONO_PATH (see the
// README). Win32_OperatingSystem's SerialNumber is this machine's own id, /etc/machine-id.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace System.Management
{
    public class ManagementBaseObject : Component
    {
        internal ManagementBaseObject(PropertyDataCollection properties)
        {
            Properties = properties;
        }

        public virtual PropertyDataCollection Properties { get; }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(PropertyDataCollection properties) : base(properties)
        {
        }

        public ObjectGetOptions Options { get; set; } = new ObjectGetOptions();
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string path;

        public ManagementClass(string path) : base(new PropertyDataCollection())
        {
            this.path = path;
        }

        /// <summary>
        /// The instances of the class; of the classes only Win32_OperatingSystem is known here,
        /// with the one instance of this machine.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            List<ManagementBaseObject> instances = new List<ManagementBaseObject>();
            if (string.Equals(path, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                PropertyDataCollection properties = new PropertyDataCollection();
                properties.Add("SerialNumber", File.ReadAllText("/etc/machine-id").Trim());
                instances.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ObjectGetOptions
    {
        public bool UseAmendedQualifiers { get; set; }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objects);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementBaseObject> objects;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> objects)
            {
                this.objects = objects;
            }

            public ManagementBaseObject Current => objects[index];

            object IEnumerator.Current => Current;

            public bool MoveNext()
            {
                return ++index < objects.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Dispose()
            {
            }
        }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, object value)
        {
            properties[name] = new PropertyData(value);
        }

        public virtual PropertyData this[string propertyName] => properties[propertyName];
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
