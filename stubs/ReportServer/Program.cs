// Stand-in for SQL Server Reporting Services: serves the ReportService2010.asmx SOAP endpoint with
// only the calls that ImplementaReportesW32 makes, from a catalog kept in memory. It is not the real
// server and does not touch SQL Server.
using System;
using System.Threading;

namespace ReportServer
{
    class Program
    {
        /// <summary>
        /// Usage: ReportServer.exe port. Listens on loopback only.
        /// </summary>
        static void Main(string[] args)
        {
            ServidorReportes servidor = new ServidorReportes(Int32.Parse(args[0]));
            servidor.Iniciar();
            Console.WriteLine(servidor.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
