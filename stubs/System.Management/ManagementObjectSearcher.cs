// Stand-in for WMI's System.Management, which Mono does not implement. It answers only what
// FeedbackInfo asks of Win32_ComputerSystem: one row whose Model and Manufacturer are read from
// /sys/class/dmi/id/product_name and sys_vendor where those files exist, else null.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        /// <summary>
        /// The query text is ignored, so any query returns the same single row, whereas
        /// System.Management runs the WQL query it is given.
        /// </summary>
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            var row = new Dictionary<string, object>
            {
                ["Model"] = ReadDmi("product_name"),
                ["Manufacturer"] = ReadDmi("sys_vendor")
            };
            return new ManagementObjectCollection(new[] { new ManagementBaseObject(row) });
        }

        public void Dispose()
        {
        }

        private static string ReadDmi(string name)
        {
            var path = Path.Combine("/sys/class/dmi/id", name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly IEnumerable<ManagementBaseObject> _rows;

        internal ManagementObjectCollection(IEnumerable<ManagementBaseObject> rows)
        {
            _rows = rows;
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator() => _rows.GetEnumerator();

        Collections.IEnumerator Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementBaseObject
    {
        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            Properties = new PropertyDataCollection(properties);
        }

        public PropertyDataCollection Properties { get; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> _properties;

        internal PropertyDataCollection(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// A name that is not in the row throws KeyNotFoundException here; System.Management throws
        /// ManagementException.
        /// </summary>
        public PropertyData this[string propertyName] => new PropertyData(_properties[propertyName]);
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
