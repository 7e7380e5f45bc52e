/*
 * Collects the service URL, SQL server, database name and report folder, checks them with
 * Implementa.ValidaValores, asks for confirmation and then runs Implementa.Procesar on a
 * BackgroundWorker. While the run is in progress the Process and Exit buttons are disabled and the
 * wait cursor is shown, and RunWorkerCompleted restores them. The log box scrolls to its end on
 * every change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using ImplementaReportesW32.ServicioSoapRS;

namespace ImplementaReportesW32
{
    /// <summary>
    /// Formulario para implementar los reportes
    /// de una carpeta en el servicio de Reporting
    /// </summary>
    public partial class Inicial : Form
    {
        public Inicial()
        {
            InitializeComponent();
        }
         
        /// <summary>
        /// The hints are attached to the help icons beside each field.
        /// </summary>
        private void Inicial_Load(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pbURL, "Digite la URL del servicio de Reporting Services. Ejemplo:" + Environment.NewLine + "http://NombreServidor/ReportServer/ReportService2010.asmx");
            toolTip1.SetToolTip(pbServidor, "Digite el nombre o dirección IP del servidor SQL Server");
            toolTip1.SetToolTip(pbBaseDatos, "Digite el nombre de la base de datos de Talrozo Enterprise Web");
            toolTip1.SetToolTip(pbCarpetaRep, "Seleccione la ubicación de la carpeta de reportes a implementar (Carpeta Talrozo.Reports)");
        }

        private void btnSelCarpeta_Click(object sender, EventArgs e)
        {
            tbCarpeta.Text = SeleccionarCarpeta();
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled, so the button clears the folder
        /// box in that case.
        /// </summary>
        public String SeleccionarCarpeta()
        {
            String strResult = String.Empty;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                strResult = folderBrowserDialog1.SelectedPath;
            }
            return strResult;
        }

        private void btnProcesar_Click(object sender, EventArgs e)
        {
            Implementa clsImplementa = new Implementa();

            // The trimmed values are read once here, checked, and handed to DoWork, which runs on a
            // worker thread and reads no control.
            String[] valores = new String[] { tbURL.Text.Trim(), tbServidor.Text.Trim(), tbBDatos.Text.Trim(), tbCarpeta.Text.Trim() };
            String strValidaValores = clsImplementa.ValidaValores(valores[0], valores[1], valores[2], valores[3]);

            // An empty string means every check passed.
            if (strValidaValores == String.Empty)
            {
                DialogResult dr = MessageBox.Show("¿Confirma la ejecución con los datos suministrados?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Disabling Process keeps a second RunWorkerAsync from being called while the
                    // worker is busy, which would throw.
                    btnProcesar.Enabled = false;
                    btnSalir.Enabled = false;
                    backgroundWorker1.RunWorkerAsync(valores);
                }
            }
            else
            {
                MessageBox.Show(strValidaValores, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Moves the caret to the end so the newest log line stays visible.
        /// </summary>
        private void tbProgreso_TextChanged(object sender, EventArgs e)
        {
            tbProgreso.SelectionStart = tbProgreso.Text.Length;
            tbProgreso.ScrollToCaret();
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Implementa clsImplementa = new Implementa();
            // Runs on a worker thread, so the values come from btnProcesar_Click and the control
            // updates inside Procesar are marshalled.
            String[] valores = (String[])e.Argument;
            clsImplementa.Procesar(tbProgreso, pgbGeneral, valores[0], valores[1], valores[2], valores[3]);
        }

        /// <summary>
        /// Runs on the form's thread after DoWork returns. Procesar catches its own exceptions and
        /// shows its own messages, so this only restores the controls.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnProcesar.Enabled = true;
            btnSalir.Enabled = true;
            this.Cursor = Cursors.Default;
        }
    }
}
