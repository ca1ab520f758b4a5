/*
 * Exposes the report service to authenticated callers, resolving report names first as files under
 * the Reports folder, then through CustomResolver, and keeping service data in a file cache.
 */
using System.Web.Http;
using System.Web.Http.Cors;

using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.ServiceStack;

namespace ServiceStackTest.Controllers
{
    [Authorize]
    [EnableCors("http://localhost", "*", "*")]
    public class ReportsHost : ReportsHostBase
    {
        protected override IReportResolver CreateReportResolver()
        {
            var serverPath = System.Web.HttpContext.Current.Server.MapPath("~/Reports");

            // CustomResolver runs only for names the file resolver cannot resolve.
            return new ReportFileResolver(serverPath)
                   .AddFallbackResolver(new CustomResolver());
        }

        protected override ICache CreateCache()
        {
            return CacheFactory.CreateFileCache();
        }

    }

}
