using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ImplementaReportesW32.ServicioSoapRS;
using ReportServer;
using Xunit;

namespace ImplementaReportesW32.Tests
{
    /// <summary>
    /// Runs Implementa.Procesar as the form does, against the Reporting Services stand-in, on a
    /// report tree written in a temporary folder.
    /// </summary>
    public class ImplementaTests : IDisposable
    {
        private const String NsRdl = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition";

        private readonly String strArbol = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private String strLog;
        private String strMensaje;
        private Int32 iProgreso;

        public void Dispose()
        {
            Directory.Delete(strArbol, true);
        }

        /// <summary>
        /// Writes an RDL 2010 report with a single data source named strOrigenDatos and puts
        /// strContenido after DataSources, as direct children of Report. Missing subfolders are
        /// created, and the full path is returned so the test can reload the file afterwards.
        /// </summary>
        private String Reporte(String strRuta, String strOrigenDatos, String strContenido)
        {
            String strArchivo = Path.Combine(strArbol, strRuta);
            Directory.CreateDirectory(Path.GetDirectoryName(strArchivo));
            File.WriteAllText(strArchivo, String.Format("<Report xmlns=\"{0}\"><DataSources><DataSource Name=\"{1}\" /></DataSources>{2}</Report>", NsRdl, strOrigenDatos, strContenido));
            return strArchivo;
        }

        private static ServidorReportes IniciarServidor()
        {
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            Int32 iPuerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            ServidorReportes servidor = new ServidorReportes(iPuerto);
            servidor.Iniciar();
            return servidor;
        }

        /// <summary>
        /// A log that, as a control may, fails when it is read off the thread that created it.
        /// </summary>
        private class TextBoxDelHiloUI : TextBox
        {
            public override String Text
            {
                get
                {
                    // Reading Text from any thread but the one that created the control fails the
                    // test, so Procesar is expected to read the log back on the UI thread.
                    Assert.False(InvokeRequired, "El detalle se leyó desde el hilo del proceso.");
                    return base.Text;
                }
                set { base.Text = value; }
            }
        }

        /// <summary>
        /// Calls Procesar on a worker thread, as the form does, with a log and a bar on a form, and
        /// closes the box that ends the run.
        /// </summary>
        private void Procesar(String strUrl)
        {
            Ventanas.EnHiloUI(() =>
            {
                using (Form frm = new Form())
                {
                    TextBox tbProgreso = new TextBoxDelHiloUI();
                    tbProgreso.Multiline = true;
                    ProgressBar pgbGeneral = new ProgressBar();
                    frm.Controls.Add(tbProgreso);
                    frm.Controls.Add(pgbGeneral);
                    frm.Text = "Implementación de Reportes";
                    frm.Show();

                    String strTitulo = null;
                    // The timer is armed before the worker starts because the message box that
                    // ends the run can only be caught while the loop below pumps messages. Its
                    // title and text are kept, and the box is closed so the worker can finish.
                    Ventanas.AlAbrirDialogo(frm, caja =>
                    {
                        strTitulo = caja.Text;
                        strMensaje = Ventanas.Campo<String>(caja, "msgbox_text");
                        caja.Close();
                    });
                    // Server SRV01 and database Ventas are fixed; the asserts below find
                    // everything Procesar publishes under /Ventas.
                    Thread hilo = new Thread(() => new Implementa().Procesar(tbProgreso, pgbGeneral, strUrl, "SRV01", "Ventas", strArbol));
                    hilo.Start();
                    // Joining in 10 ms steps with DoEvents keeps this thread pumping messages, so
                    // the worker's calls into the controls and the dialog timer can run; a plain
                    // Join would block them until the timeout.
                    while (!hilo.Join(10))
                    {
                        Application.DoEvents();
                    }
                    // The closing message box must carry the form's title.
                    Assert.Equal(frm.Text, strTitulo);
                    strLog = tbProgreso.Text;
                    iProgreso = pgbGeneral.Value;
                }
            });
        }

        [Fact]
        public void Procesar_PublicaElArbolDeReportes()
        {
            String[] reportes =
            {
                Reporte(Path.Combine("Finanzas", "Cartera", "Saldos.rdl"), "Talrozo", ""),
                Reporte(Path.Combine("Finanzas", "Cartera", "Cobros.rdl"), "Talrozo", "<Language>es-CO</Language>"),
                Reporte(Path.Combine("Nomina", "Pagos", "Recibos.rdl"), "Talrozo", "<Body><Style><Language>en-US</Language></Style></Body>")
            };
            // A truncated file that is not well-formed XML, which should be logged as an error
            // while the other three reports are still published.
            File.WriteAllText(Path.Combine(strArbol, "Nomina", "Pagos", "Roto.rdl"), "<Report><DataSources>");
            ServidorReportes servidor = IniciarServidor();

            Procesar(servidor.Url);

            ReportingService2010 rsServ = new ReportingService2010();
            rsServ.Url = servidor.Url;
            Assert.Equal("Folder", rsServ.GetItemType("/Ventas/OrigenesDatos"));
            Assert.Equal("DataSource", rsServ.GetItemType("/Ventas/OrigenesDatos/Talrozo"));
            Assert.Equal("Folder", rsServ.GetItemType("/Ventas/Nomina/PAGOS"));
            Assert.Equal("Report", rsServ.GetItemType("/Ventas/Finanzas/CARTERA/SALDOS"));
            Assert.Equal("Report", rsServ.GetItemType("/Ventas/Finanzas/CARTERA/COBROS"));
            Assert.Equal("Report", rsServ.GetItemType("/Ventas/Nomina/PAGOS/RECIBOS"));
            Assert.Equal("Unknown", rsServ.GetItemType("/Ventas/Nomina/PAGOS/ROTO"));
            foreach (String strReporte in reportes)
            {
                XmlDocument xmlRDL = new XmlDocument();
                xmlRDL.Load(strReporte);
                // Each file on disk must now hold =User!Language as a direct child of Report.
                // Saldos had none and Cobros had es-CO. Recibos had one only nested under Body,
                // which this lookup does not see.
                Assert.Equal("=User!Language", xmlRDL.DocumentElement["Language", NsRdl]?.InnerText);
            }
            Assert.Contains("*ERROR Implementando reporte ROTO", strLog);
            Assert.EndsWith("Proceso Finalizado." + Environment.NewLine, strLog);
            Assert.Equal(2, iProgreso);
            Assert.Contains("al menos un error", strMensaje);
        }

        [Fact]
        public void Procesar_TerminaOContinuaAnteLosErrores()
        {
            Reporte(Path.Combine("Finanzas", "Cartera", "Saldos.rdl"), "Talrozo", "");
            Reporte(Path.Combine("Finanzas", "Cartera", "Ajenos.rdl"), "OtraBase", "");

            // A malformed URL ends the run before any call, with nothing in the log.
            Procesar("servidor sin esquema");
            Assert.Equal(String.Empty, strLog);
            Assert.StartsWith("*ERROR implementando reportes:", strMensaje);

            // A report whose data source has another name gets the server's fault, and the others
            // are still published.
            ServidorReportes servidor = IniciarServidor();
            Procesar(servidor.Url);
            // The server's fault reaches the log as its raw detail XML, starting with the
            // ErrorCode element, right after the report's upper-case name.
            Assert.Contains("*ERROR Implementando reporte AJENOS: <ErrorCode", strLog);
            Assert.Contains("rsDataSourceNotFound", strLog);
            Assert.Contains("Creado el reporte SALDOS", strLog);
            Assert.Contains("al menos un error", strMensaje);
        }
    }
}
