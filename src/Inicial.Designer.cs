namespace ImplementaReportesW32
{
    partial class Inicial
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Inicial));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelCarpeta = new System.Windows.Forms.Button();
            this.pbCarpetaRep = new System.Windows.Forms.PictureBox();
            this.pbBaseDatos = new System.Windows.Forms.PictureBox();
            this.pbServidor = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbCarpeta = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbBDatos = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbServidor = new System.Windows.Forms.TextBox();
            this.pbURL = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbURL = new System.Windows.Forms.TextBox();
            this.btnProcesar = new System.Windows.Forms.Button();
            this.btnSalir = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.pgbGeneral = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.lblProgreso = new System.Windows.Forms.Label();
            this.tbProgreso = new System.Windows.Forms.TextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCarpetaRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBaseDatos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServidor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbURL)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnSelCarpeta);
            this.groupBox1.Controls.Add(this.pbCarpetaRep);
            this.groupBox1.Controls.Add(this.pbBaseDatos);
            this.groupBox1.Controls.Add(this.pbServidor);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbCarpeta);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbBDatos);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbServidor);
            this.groupBox1.Controls.Add(this.pbURL);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbURL);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(386, 184);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Información de Conexión";
            // 
            // btnSelCarpeta
            // 
            this.btnSelCarpeta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelCarpeta.Location = new System.Drawing.Point(328, 151);
            this.btnSelCarpeta.Name = "btnSelCarpeta";
            this.btnSelCarpeta.Size = new System.Drawing.Size(26, 23);
            this.btnSelCarpeta.TabIndex = 4;
            this.btnSelCarpeta.Text = "&...";
            this.btnSelCarpeta.UseVisualStyleBackColor = true;
            this.btnSelCarpeta.Click += new System.EventHandler(this.btnSelCarpeta_Click);
            // 
            // pbCarpetaRep
            // 
            this.pbCarpetaRep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCarpetaRep.Image = Recursos.Ayuda;
            this.pbCarpetaRep.Location = new System.Drawing.Point(360, 154);
            this.pbCarpetaRep.Name = "pbCarpetaRep";
            this.pbCarpetaRep.Size = new System.Drawing.Size(19, 19);
            this.pbCarpetaRep.TabIndex = 11;
            this.pbCarpetaRep.TabStop = false;
            // 
            // pbBaseDatos
            // 
            this.pbBaseDatos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbBaseDatos.Image = Recursos.Ayuda;
            this.pbBaseDatos.Location = new System.Drawing.Point(361, 115);
            this.pbBaseDatos.Name = "pbBaseDatos";
            this.pbBaseDatos.Size = new System.Drawing.Size(19, 19);
            this.pbBaseDatos.TabIndex = 10;
            this.pbBaseDatos.TabStop = false;
            // 
            // pbServidor
            // 
            this.pbServidor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbServidor.Image = Recursos.Ayuda;
            this.pbServidor.Location = new System.Drawing.Point(361, 76);
            this.pbServidor.Name = "pbServidor";
            this.pbServidor.Size = new System.Drawing.Size(19, 19);
            this.pbServidor.TabIndex = 9;
            this.pbServidor.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 137);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(177, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Carpeta de Reportes a Implementar:";
            // 
            // tbCarpeta
            // 
            this.tbCarpeta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCarpeta.Location = new System.Drawing.Point(10, 153);
            this.tbCarpeta.Name = "tbCarpeta";
            this.tbCarpeta.Size = new System.Drawing.Size(312, 20);
            this.tbCarpeta.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Nombre Base de Datos:";
            // 
            // tbBDatos
            // 
            this.tbBDatos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBDatos.Location = new System.Drawing.Point(10, 114);
            this.tbBDatos.Name = "tbBDatos";
            this.tbBDatos.Size = new System.Drawing.Size(344, 20);
            this.tbBDatos.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Nombre Servidor SQL:";
            // 
            // tbServidor
            // 
            this.tbServidor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServidor.Location = new System.Drawing.Point(10, 75);
            this.tbServidor.Name = "tbServidor";
            this.tbServidor.Size = new System.Drawing.Size(344, 20);
            this.tbServidor.TabIndex = 1;
            // 
            // pbURL
            // 
            this.pbURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbURL.Image = Recursos.Ayuda;
            this.pbURL.Location = new System.Drawing.Point(361, 36);
            this.pbURL.Name = "pbURL";
            this.pbURL.Size = new System.Drawing.Size(19, 19);
            this.pbURL.TabIndex = 2;
            this.pbURL.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "URL Servicio Reporting Services:";
            // 
            // tbURL
            // 
            this.tbURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbURL.Location = new System.Drawing.Point(10, 36);
            this.tbURL.Name = "tbURL";
            this.tbURL.Size = new System.Drawing.Size(344, 20);
            this.tbURL.TabIndex = 0;
            // 
            // btnProcesar
            // 
            this.btnProcesar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnProcesar.Location = new System.Drawing.Point(12, 336);
            this.btnProcesar.Name = "btnProcesar";
            this.btnProcesar.Size = new System.Drawing.Size(75, 23);
            this.btnProcesar.TabIndex = 0;
            this.btnProcesar.Text = "&Procesar";
            this.btnProcesar.UseVisualStyleBackColor = true;
            this.btnProcesar.Click += new System.EventHandler(this.btnProcesar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSalir.Location = new System.Drawing.Point(323, 336);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new System.Drawing.Size(75, 23);
            this.btnSalir.TabIndex = 1;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // pgbGeneral
            // 
            this.pgbGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbGeneral.Location = new System.Drawing.Point(12, 216);
            this.pgbGeneral.Name = "pgbGeneral";
            this.pgbGeneral.Size = new System.Drawing.Size(386, 23);
            this.pgbGeneral.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 199);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Progreso General";
            // 
            // lblProgreso
            // 
            this.lblProgreso.AutoSize = true;
            this.lblProgreso.Location = new System.Drawing.Point(9, 242);
            this.lblProgreso.Name = "lblProgreso";
            this.lblProgreso.Size = new System.Drawing.Size(105, 13);
            this.lblProgreso.TabIndex = 8;
            this.lblProgreso.Text = "Detalle del Progreso:";
            // 
            // tbProgreso
            // 
            this.tbProgreso.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProgreso.Location = new System.Drawing.Point(12, 258);
            this.tbProgreso.Multiline = true;
            this.tbProgreso.Name = "tbProgreso";
            this.tbProgreso.ReadOnly = true;
            this.tbProgreso.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbProgreso.ShortcutsEnabled = false;
            this.tbProgreso.Size = new System.Drawing.Size(386, 72);
            this.tbProgreso.TabIndex = 7;
            this.tbProgreso.TextChanged += new System.EventHandler(this.tbProgreso_TextChanged);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // Inicial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 371);
            this.Controls.Add(this.lblProgreso);
            this.Controls.Add(this.tbProgreso);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pgbGeneral);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.btnProcesar);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Inicial";
            this.Text = "Implementación de Reportes";
            this.Load += new System.EventHandler(this.Inicial_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCarpetaRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBaseDatos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServidor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbURL)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbURL;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbServidor;
        private System.Windows.Forms.PictureBox pbURL;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbBDatos;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbCarpeta;
        private System.Windows.Forms.PictureBox pbCarpetaRep;
        private System.Windows.Forms.PictureBox pbBaseDatos;
        private System.Windows.Forms.PictureBox pbServidor;
        private System.Windows.Forms.Button btnProcesar;
        private System.Windows.Forms.Button btnSalir;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnSelCarpeta;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ProgressBar pgbGeneral;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblProgreso;
        private System.Windows.Forms.TextBox tbProgreso;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
