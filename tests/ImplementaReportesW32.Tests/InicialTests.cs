/*
 * Drives the Inicial form on an STA thread through the Ventanas helpers, and calls ValidaValores
 * directly. It checks the title, the icon, the help pictures with their tooltips, the folder
 * picker, the confirmation asked before processing and the exit button. Controls are found by
 * name, and private components such as the tooltip and the folder dialog are read by reflection,
 * so renaming them in the designer breaks these tests. Dialogs are answered by a timer that is
 * armed before the click that opens them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ImplementaReportesW32.Tests
{
    public class InicialTests
    {
        [Fact]
        public void AlIniciar_MuestraTituloIconoYAyudas()
        {
            Ventanas.EnHiloUI(() =>
            {
                using (Inicial frm = new Inicial())
                {
                    frm.Show();
                    Application.DoEvents();

                    Assert.Equal("Implementación de Reportes", frm.Text);
                    // The expected icon is loaded from the form's own resources under $this.Icon;
                    // only its size is compared, because Icon does not override Equals.
                    Icon icono = (Icon)new ComponentResourceManager(typeof(Inicial)).GetObject("$this.Icon");
                    Assert.Equal(icono.Size, frm.Icon.Size);
                    // Read by reflection from the field toolTip1, since a ToolTip is a component
                    // and is not among the form's Controls.
                    ToolTip toolTip = Ventanas.Campo<ToolTip>(frm, "toolTip1");
                    foreach (String strAyuda in new[] { "pbURL", "pbServidor", "pbBaseDatos", "pbCarpetaRep" })
                    {
                        PictureBox pb = Ventanas.Control<PictureBox>(frm, strAyuda);
                        Assert.NotNull(pb.Image);
                        Assert.False(String.IsNullOrEmpty(toolTip.GetToolTip(pb)));
                    }
                }
            });
        }

        [Fact]
        public void SeleccionarCarpeta_EscribeLaCarpetaElegidaOVacioAlCancelar()
        {
            // The trailing separator is trimmed so that the string put into SelectedPath is the
            // same one expected back in tbCarpeta.
            String strCarpeta = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
            Ventanas.EnHiloUI(() =>
            {
                using (Inicial frm = new Inicial())
                {
                    frm.Show();
                    FolderBrowserDialog fbd = Ventanas.Campo<FolderBrowserDialog>(frm, "folderBrowserDialog1");
                    fbd.SelectedPath = strCarpeta;
                    TextBox tbCarpeta = Ventanas.Control<TextBox>(frm, "tbCarpeta");

                    // Armed before the click because PerformClick blocks in ShowDialog until the
                    // timer presses OK.
                    Ventanas.AlAbrirDialogo(frm, dlg => Ventanas.Pulsar(dlg, "OK"));
                    Ventanas.Control<Button>(frm, "btnSelCarpeta").PerformClick();
                    Assert.Equal(strCarpeta, tbCarpeta.Text);

                    Ventanas.AlAbrirDialogo(frm, dlg => Ventanas.Pulsar(dlg, "Cancel"));
                    Ventanas.Control<Button>(frm, "btnSelCarpeta").PerformClick();
                    // Cancelling must clear the box rather than keep the folder chosen before.
                    Assert.Equal(String.Empty, tbCarpeta.Text);
                }
            });
        }

        [Fact]
        public void Procesar_PideConfirmacionConElTituloDeLaVentana()
        {
            Ventanas.EnHiloUI(() =>
            {
                using (Inicial frm = new Inicial())
                {
                    frm.Show();
                    Ventanas.Control<TextBox>(frm, "tbURL").Text = "http://localhost/ReportServer/ReportService2010.asmx";
                    Ventanas.Control<TextBox>(frm, "tbServidor").Text = "SRV01";
                    Ventanas.Control<TextBox>(frm, "tbBDatos").Text = "Ventas";
                    Ventanas.Control<TextBox>(frm, "tbCarpeta").Text = Path.GetTempPath();
                    String strTitulo = null;

                    Ventanas.AlAbrirDialogo(frm, caja =>
                    {
                        strTitulo = caja.Text;
                        Ventanas.Pulsar(caja, "Cancel");
                    });
                    Ventanas.Control<Button>(frm, "btnProcesar").PerformClick();

                    Assert.Equal(frm.Text, strTitulo);
                    // After the confirmation is cancelled the form must stay usable, with Salir
                    // still enabled.
                    Assert.True(Ventanas.Control<Button>(frm, "btnSalir").Enabled);
                }
            });
        }

        [Fact]
        public void Salir_CierraLaVentana()
        {
            Inicial frm = null;
            Ventanas.EnHiloUI(() =>
            {
                frm = new Inicial();
                // Clicking Salir once the form is shown must close it, which ends Application.Run
                // and lets this thread return; otherwise the one-minute join in EnHiloUI fails.
                frm.Shown += (s, e) => Ventanas.Control<Button>(frm, "btnSalir").PerformClick();
                Application.Run(frm);
            });
            // A form closed while shown by Application.Run is disposed.
            Assert.True(frm.IsDisposed);
        }

        [Fact]
        public void ValidaValores_InformaElCampoQueFalta()
        {
            Implementa clsImplementa = new Implementa();
            String strCarpeta = Path.GetTempPath();
            String strNoExiste = Path.Combine(strCarpeta, Guid.NewGuid().ToString());

            // A URL of a single space counts as missing, so the check is not plain emptiness.
            Assert.Equal("Debe digitar la URL del servicio de Reporting Services", clsImplementa.ValidaValores(" ", "SRV01", "Ventas", strCarpeta));
            Assert.Equal("Debe digitar el nombre del servidor", clsImplementa.ValidaValores("http://srv/ReportServer", "", "Ventas", strCarpeta));
            Assert.Equal("Debe digitar el nombre de la base de datos", clsImplementa.ValidaValores("http://srv/ReportServer", "SRV01", "", strCarpeta));
            Assert.Equal("Debe seleccionar la ruta de la carpeta origen de los reportes", clsImplementa.ValidaValores("http://srv/ReportServer", "SRV01", "Ventas", ""));
            Assert.Equal("La carpeta seleccionada no existe", clsImplementa.ValidaValores("http://srv/ReportServer", "SRV01", "Ventas", strNoExiste));
            // Only the last failing field is reported, the folder first of all.
            Assert.Equal("La carpeta seleccionada no existe", clsImplementa.ValidaValores("", "", "", strNoExiste));
            // An empty string, not null, means every value passed.
            Assert.Equal(String.Empty, clsImplementa.ValidaValores("http://srv/ReportServer", "SRV01", "Ventas", strCarpeta));
        }
    }
}
