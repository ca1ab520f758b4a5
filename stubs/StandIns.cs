// Stands in for Telerik Reporting and Web API's CORS attribute, which no registry serves.
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Xml.Serialization;
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Services.Engine;

namespace Telerik.Reporting
{
    public class TextBox { [XmlAttribute] public string Name, Value; }

    [XmlRoot("Report")]
    public class Report : List<TextBox>
    {
        public Report Items => this;
        /// <summary>
        /// The recursive flag is ignored and only top-level text boxes are matched, whereas
        /// Telerik's Find searches nested items when recursive is true.
        /// </summary>
        public List<TextBox> Find(string name, bool recursive) => FindAll(textBox => textBox.Name == name);
    }

    public class ReportSource { public Report ReportDocument; }

    public class InstanceReportSource : ReportSource { }
}

namespace Telerik.Reporting.XmlSerialization
{
    public class ReportXmlSerializer : XmlSerializer { public ReportXmlSerializer() : base(typeof(Report)) { } }
}

namespace Telerik.Reporting.Cache.Interfaces
{
    public interface ICache { }
}

namespace Telerik.Reporting.Cache.File
{
    public class FileCache : ICache { }
}

namespace Telerik.Reporting.Services.Engine
{
    public interface IReportResolver { ReportSource Resolve(string report); }

    public class ReportFileResolver : IReportResolver
    {
        string path;
        IReportResolver fallbackResolver;

        public ReportFileResolver(string path) => this.path = path;

        public ReportFileResolver AddFallbackResolver(IReportResolver resolver)
        {
            fallbackResolver = resolver;
            return this;
        }

        public ReportSource Resolve(string report)
        {
            var file = path + "/" + report;
            if (!File.Exists(file))
                return fallbackResolver.Resolve(report);

            using (var stream = File.OpenRead(file))
                return new InstanceReportSource { ReportDocument = (Report)new XmlSerialization.ReportXmlSerializer().Deserialize(stream) };
        }
    }

    public static class CacheFactory { public static ICache CreateFileCache() => new Cache.File.FileCache(); }
}

namespace Telerik.Reporting.Services.ServiceStack
{
    public abstract class ReportsHostBase : IHttpHandler
    {
        protected abstract IReportResolver CreateReportResolver();
        protected abstract ICache CreateCache();
        public bool IsReusable => false;

        public void ProcessRequest(HttpContext context)
        {
            context.User = new GenericPrincipal(new GenericIdentity(context.Request.ServerVariables["REMOTE_USER"]), null);
            CreateCache();
            CreateReportResolver().Resolve(context.Request.PathInfo.Substring(1)).ReportDocument.ForEach(textBox => context.Response.Write(textBox.Value + "\n"));
        }
    }
}

namespace System.Web.Http.Cors
{
    /// <summary>
    /// Arguments are discarded here, whereas Web API's attribute builds a CORS policy from them.
    /// </summary>
    public class EnableCorsAttribute : Attribute { public EnableCorsAttribute(string origins, string headers, string methods) { } }
}
