/*
 * Builds a report for each request by loading one fixed report definition from the Reports folder,
 * writing the signed-in user's name into its title text box, and returning it as an in-memory
 * report source; the requested report name is not used.
 */
using System.Web;
using System.Xml;
using Telerik.Reporting;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.XmlSerialization;

namespace ServiceStackTest.Controllers
{
    public class CustomResolver : IReportResolver
    {
        public ReportSource Resolve(string report)
        {
            var user = HttpContext.Current.User.Identity;
            var rootPath = HttpContext.Current.Server.MapPath("~\\Reports");
            var settings = new XmlReaderSettings
            {
                IgnoreWhitespace = true
            };

            Report reportObj;
            using (XmlReader xmlReader = XmlReader.Create(rootPath + "/Report1.trdx", settings))
            {
                var xmlSerializer = new ReportXmlSerializer();
                reportObj = (Report)xmlSerializer.Deserialize(xmlReader);

                // Passing true makes Find search nested items as well, and the first match is
                // taken.
                var textBox = reportObj.Items.Find("titleTextBox", true)[0] as TextBox;
                textBox.Value = user.Name;
            }

            var instanceReportSource = new InstanceReportSource();
            instanceReportSource.ReportDocument = reportObj;

            return instanceReportSource;
        }
    }
}
