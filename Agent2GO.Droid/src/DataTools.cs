/*
 * Loads XML into ADO.NET DataSets, either from a file in the app's personal folder or from an
 * in-memory string, and parses decimal strings written with either mark. ConvertToDataSet checks
 * FileExists with the same bare file name, because both methods join it to the personal folder
 * path themselves.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Agent2GO.Droid
{
    public class DataTools
    {
        public static DataSet ConvertToDataSet(string pxmlfilename)
        {
            DataSet dataSet = new DataSet();
            XmlDocument doc = new XmlDocument();
            // Clearing the resolver keeps the document from fetching external DTDs or entities
            // while it loads.
            doc.XmlResolver = null;

            string xmlfilename = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    pxmlfilename);

            // A missing file is not an error, and the caller gets an empty DataSet with no tables.
            if (FileExists(xmlfilename))
            {
                doc.Load(xmlfilename);
                using (XmlReader reader = new XmlNodeReader(doc))
                {
                    dataSet.ReadXml(reader);
                }
            }
            doc = null;
            return dataSet;
        }

        public static DataSet StringToDataSet(string sdata)
        {
            DataSet dataSet = new DataSet();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(sdata);
            using (XmlReader reader = new XmlNodeReader(doc))
            {
                dataSet.ReadXml(reader);
            }

            sdata = null;
            System.GC.Collect();
            return dataSet;
        }    
        
        public static double StringToDouble(string val)
        {
            CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            // Both ',' and '.' become the current culture's decimal separator before parsing.
            // Under a ',' culture, "1.5" turns into "1,5" and yields 1.5. The input should
            // therefore carry only a decimal mark.
            val = val.Replace(",", currentCulture.NumberFormat.CurrencyDecimalSeparator);
            return Convert.ToDouble(val.Replace(".", currentCulture.NumberFormat.CurrencyDecimalSeparator));
        }

        public static bool FileExists(string pxmlfilename)
        {
            string xmlfilename = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    pxmlfilename);
            return File.Exists(xmlfilename);
        }
    }
}
