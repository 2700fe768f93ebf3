namespace ConversacionAvisos_VerArchivos
{
    partial class FormVerArchivos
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelTitulo = new System.Windows.Forms.Label();
            this.dataGridViewArchivos = new System.Windows.Forms.DataGridView();
            this.buttonDescargar = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewArchivos)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitulo
            // 
            this.labelTitulo.AutoSize = true;
            this.labelTitulo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitulo.Location = new System.Drawing.Point(12, 9);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(300, 19);
            this.labelTitulo.TabIndex = 0;
            this.labelTitulo.Text = "ARCHIVOS QUE ENVIÓ EL ALUMNO";
            // 
            // dataGridViewArchivos
            // 
            this.dataGridViewArchivos.AllowUserToAddRows = false;
            this.dataGridViewArchivos.AllowUserToDeleteRows = false;
            this.dataGridViewArchivos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewArchivos.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewArchivos.Location = new System.Drawing.Point(12, 36);
            this.dataGridViewArchivos.Name = "dataGridViewArchivos";
            this.dataGridViewArchivos.ReadOnly = true;
            this.dataGridViewArchivos.RowHeadersVisible = false;
            this.dataGridViewArchivos.Size = new System.Drawing.Size(560, 250);
            this.dataGridViewArchivos.TabIndex = 1;
            // 
            // buttonDescargar
            // 
            this.buttonDescargar.Location = new System.Drawing.Point(412, 296);
            this.buttonDescargar.Name = "buttonDescargar";
            this.buttonDescargar.Size = new System.Drawing.Size(160, 30);
            this.buttonDescargar.TabIndex = 2;
            this.buttonDescargar.Text = "DESCARGAR ARCHIVOS";
            this.buttonDescargar.UseVisualStyleBackColor = true;
            this.buttonDescargar.Click += new System.EventHandler(this.buttonDescargar_Click);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Seleccione una carpeta para DESCARGAR los archivos que envió el Alumno.";
            // 
            // FormVerArchivos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(584, 338);
            this.Controls.Add(this.buttonDescargar);
            this.Controls.Add(this.dataGridViewArchivos);
            this.Controls.Add(this.labelTitulo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormVerArchivos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Archivos del Alumno";
            this.Load += new System.EventHandler(this.FormVerArchivos_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewArchivos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelTitulo;
        private System.Windows.Forms.DataGridView dataGridViewArchivos;
        private System.Windows.Forms.Button buttonDescargar;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
