using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.StrategicPlannerFacade
{
    [Collection(ServedApplication.Collection)]
    public class StrategicPlannerFacadeTests : DatabaseTenant
    {
        [Fact]
        public void APlanIsCreatedThroughTheServedPlanner()
        {
            string plan = "<PLAN><NAME>2025</NAME></PLAN>";

            Assert.Null(new PlanFacade("0", "101", Tenant, "English").CreatePlan(ref plan));

            Assert.Equal("<PLAN><NAME>2025</NAME></PLAN>", plan);
        }

        [Fact]
        public void AChildAmountInItsOwnCurrencyIsConvertedToThePlansCurrency()
        {
            // A stand-in currency service: 100 EUR is 110 USD, 100 USD is 91 EUR.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task served = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string request = new StreamReader(context.Request.InputStream).ReadToEnd();
                string amount = request.Contains("<CurrencyType>USD</CurrencyType>") && request.Contains("&lt;CURRENCY&gt;EUR&lt;/CURRENCY&gt;") ? "110" : "91";
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<ConvertToCurrencyTypeResponse xmlns=\"Welbeza.WebServices\"><ConvertedXML>&lt;CURRENCYCONVERSION&gt;&lt;AMOUNTTOCHECK&gt;&lt;AMOUNT&gt;" + amount
                    + "&lt;/AMOUNT&gt;&lt;/AMOUNTTOCHECK&gt;&lt;/CURRENCYCONVERSION&gt;</ConvertedXML></ConvertToCurrencyTypeResponse></soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            double amountInPlan = 100;
            try
            {
                using (new AppSetting("ALCurrencyConversionWS", url))
                    new StrategicPlanner_Helper("0", "101", Tenant, "English").CalculateOverspentAmount("USD", "EUR", ref amountInPlan);
                served.Wait();
            }
            finally
            {
                listener.Close();
            }

            Assert.Equal(110, amountInPlan);
        }
    }
}
