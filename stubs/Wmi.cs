// Stand-in for the part of System.Management (WMI) that PDFSplit calls. Mono's own Get() is not
// implemented; this one answers the code's Win32_Printer query from the host stand-in's
// printers.txt, with the properties Name and DriverName.
namespace System.Management
{
    using System.Collections;
    using System.Collections.Generic;

    public class ManagementObjectSearcher
    {
        private string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Understands "SELECT * from Win32_Printer WHERE Name LIKE '%name'": the printers whose
        /// names end with name, compared case-insensitively, with the \\ and \' escapes undone.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            const string like = "LIKE '%";
            var result = new List<ManagementObject>();
            int start = query.IndexOf(like, StringComparison.OrdinalIgnoreCase);
            if (start < 0 || !query.EndsWith("'"))
                return new ManagementObjectCollection(result);
            start += like.Length;
            var name = query.Substring(start, query.Length - 1 - start).Replace("\\'", "'").Replace("\\\\", "\\");
            foreach (var printer in eDocPort32.PortClass.ReadPrinters())
            {
                if (printer[0].EndsWith(name, StringComparison.OrdinalIgnoreCase))
                    result.Add(new ManagementObject(printer[0], printer[1]));
            }
            return new ManagementObjectCollection(result);
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        private List<ManagementObject> objects;

        public ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ManagementObject
    {
        public List<PropertyData> Properties { get; } = new List<PropertyData>();

        public ManagementObject(string name, string driverName)
        {
            Properties.Add(new PropertyData("Name", name));
            Properties.Add(new PropertyData("DriverName", driverName));
        }
    }

    public class PropertyData
    {
        public string Name { get; }
        public object Value { get; }

        public PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
