namespace MensajeAlumno
{
    partial class FormMensajeAlumno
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.textBoxMensaje = new System.Windows.Forms.TextBox();
            this.labelORIGEN = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.timerCarga = new System.Windows.Forms.Timer(this.components);
            this.buttonENVIAR = new System.Windows.Forms.Button();
            this.timerCargaDatosComplementarios = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelActualizoFoto = new System.Windows.Forms.Label();
            this.labelActualizoCorreos = new System.Windows.Forms.Label();
            this.toolTipMsg = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabelDescargar = new System.Windows.Forms.Button();
            this.timerAjustaTopMost = new System.Windows.Forms.Timer(this.components);
            this.labelNCaracteresRestantes = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.timerEnviarCorreo = new System.Windows.Forms.Timer(this.components);
            this.buttonArchivoAdjunto = new System.Windows.Forms.Button();
            this.openFileDialogEnviar = new System.Windows.Forms.OpenFileDialog();
            this.textBoxArchivoAdjunto = new System.Windows.Forms.TextBox();
            this.labelArchivoAdjunto = new System.Windows.Forms.Label();
            this.pictureBoxArchivoAdjunto = new System.Windows.Forms.PictureBox();
            this.panelArchivoAdjunto = new System.Windows.Forms.Panel();
            this.timerCerrando = new System.Windows.Forms.Timer(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonFINALIZAR = new System.Windows.Forms.Button();
            this.mensaje2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mensaje = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewSIAE = new System.Windows.Forms.DataGridView();
            this.panelConversacion = new System.Windows.Forms.Panel();
            this.labelCargando = new System.Windows.Forms.Label();
            this.panelEspera = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxEspera = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.labelTitulo = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArchivoAdjunto)).BeginInit();
            this.panelArchivoAdjunto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSIAE)).BeginInit();
            this.panelConversacion.SuspendLayout();
            this.panelEspera.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxMensaje
            // 
            this.textBoxMensaje.BackColor = System.Drawing.Color.White;
            this.textBoxMensaje.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxMensaje.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMensaje.ForeColor = System.Drawing.Color.Black;
            this.textBoxMensaje.Location = new System.Drawing.Point(17, 628);
            this.textBoxMensaje.MaxLength = 1000;
            this.textBoxMensaje.Multiline = true;
            this.textBoxMensaje.Name = "textBoxMensaje";
            this.textBoxMensaje.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMensaje.Size = new System.Drawing.Size(624, 101);
            this.textBoxMensaje.TabIndex = 1;
            this.textBoxMensaje.TextChanged += new System.EventHandler(this.textBoxMensaje_TextChanged);
            // 
            // labelORIGEN
            // 
            this.labelORIGEN.AutoSize = true;
            this.labelORIGEN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.labelORIGEN.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelORIGEN.ForeColor = System.Drawing.Color.Black;
            this.labelORIGEN.Location = new System.Drawing.Point(593, 76);
            this.labelORIGEN.Name = "labelORIGEN";
            this.labelORIGEN.Size = new System.Drawing.Size(127, 18);
            this.labelORIGEN.TabIndex = 3;
            this.labelORIGEN.Text = "USUARIO SIAE";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.label2.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(15, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.TabIndex = 4;
            this.label2.Text = "ALUMNO";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.label3.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(16, 604);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "ESCRIBA SU MENSAJE";
            // 
            // timerCarga
            // 
            this.timerCarga.Interval = 20;
            this.timerCarga.Tick += new System.EventHandler(this.timerCarga_Tick);
            // 
            // buttonENVIAR
            // 
            this.buttonENVIAR.BackColor = System.Drawing.Color.Lime;
            this.buttonENVIAR.BackgroundImage = global::MensajeAlumno.Properties.Resources.textura_oscura;
            this.buttonENVIAR.ForeColor = System.Drawing.Color.White;
            this.buttonENVIAR.Location = new System.Drawing.Point(642, 627);
            this.buttonENVIAR.Name = "buttonENVIAR";
            this.buttonENVIAR.Size = new System.Drawing.Size(88, 44);
            this.buttonENVIAR.TabIndex = 10;
            this.buttonENVIAR.Text = "ENVIAR MENSAJE";
            this.buttonENVIAR.UseVisualStyleBackColor = false;
            this.buttonENVIAR.Click += new System.EventHandler(this.buttonENVIAR_Click);
            this.buttonENVIAR.Enter += new System.EventHandler(this.buttonENVIAR_Enter);
            // 
            // timerCargaDatosComplementarios
            // 
            this.timerCargaDatosComplementarios.Interval = 5;
            this.timerCargaDatosComplementarios.Tick += new System.EventHandler(this.timerCargaDatosComplementarios_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(265, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 14);
            this.label1.TabIndex = 11;
            this.label1.Text = "Actualizo Foto";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(390, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 14);
            this.label5.TabIndex = 12;
            this.label5.Text = "Actualizo Correos";
            // 
            // labelActualizoFoto
            // 
            this.labelActualizoFoto.AutoSize = true;
            this.labelActualizoFoto.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActualizoFoto.Location = new System.Drawing.Point(349, 53);
            this.labelActualizoFoto.Name = "labelActualizoFoto";
            this.labelActualizoFoto.Size = new System.Drawing.Size(15, 14);
            this.labelActualizoFoto.TabIndex = 17;
            this.labelActualizoFoto.Text = "--";
            // 
            // labelActualizoCorreos
            // 
            this.labelActualizoCorreos.AutoSize = true;
            this.labelActualizoCorreos.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActualizoCorreos.Location = new System.Drawing.Point(491, 53);
            this.labelActualizoCorreos.Name = "labelActualizoCorreos";
            this.labelActualizoCorreos.Size = new System.Drawing.Size(15, 14);
            this.labelActualizoCorreos.TabIndex = 18;
            this.labelActualizoCorreos.Text = "--";
            // 
            // toolTipMsg
            // 
            this.toolTipMsg.IsBalloon = true;
            this.toolTipMsg.ShowAlways = true;
            // 
            // linkLabelDescargar
            // 
            this.linkLabelDescargar.BackColor = System.Drawing.Color.Cyan;
            this.linkLabelDescargar.BackgroundImage = global::MensajeAlumno.Properties.Resources.textura_oscura;
            this.linkLabelDescargar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelDescargar.ForeColor = System.Drawing.Color.White;
            this.linkLabelDescargar.Location = new System.Drawing.Point(97, 47);
            this.linkLabelDescargar.Name = "linkLabelDescargar";
            this.linkLabelDescargar.Size = new System.Drawing.Size(147, 47);
            this.linkLabelDescargar.TabIndex = 173;
            this.linkLabelDescargar.TabStop = false;
            this.linkLabelDescargar.Text = "El alumno le ha enviado archivos";
            this.toolTipMsg.SetToolTip(this.linkLabelDescargar, "Los archivos se eliminarán automáticamente una semana después de ser revisados.");
            this.linkLabelDescargar.UseVisualStyleBackColor = false;
            this.linkLabelDescargar.Visible = false;
            this.linkLabelDescargar.Click += new System.EventHandler(this.linkLabelDescargar_Click);
            this.linkLabelDescargar.Enter += new System.EventHandler(this.linkLabelDescargar_Enter);
            // 
            // timerAjustaTopMost
            // 
            this.timerAjustaTopMost.Interval = 200;
            this.timerAjustaTopMost.Tick += new System.EventHandler(this.timerAjustaTopMost_Tick);
            // 
            // labelNCaracteresRestantes
            // 
            this.labelNCaracteresRestantes.AutoSize = true;
            this.labelNCaracteresRestantes.Location = new System.Drawing.Point(289, 605);
            this.labelNCaracteresRestantes.Name = "labelNCaracteresRestantes";
            this.labelNCaracteresRestantes.Size = new System.Drawing.Size(31, 13);
            this.labelNCaracteresRestantes.TabIndex = 23;
            this.labelNCaracteresRestantes.Text = "1000";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(184, 604);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Caracteres restantes:";
            // 
            // timerEnviarCorreo
            // 
            this.timerEnviarCorreo.Interval = 13;
            this.timerEnviarCorreo.Tick += new System.EventHandler(this.timerEnviarCorreo_Tick);
            // 
            // buttonArchivoAdjunto
            // 
            this.buttonArchivoAdjunto.BackColor = System.Drawing.Color.Cyan;
            this.buttonArchivoAdjunto.BackgroundImage = global::MensajeAlumno.Properties.Resources.textura_oscura;
            this.buttonArchivoAdjunto.ForeColor = System.Drawing.Color.White;
            this.buttonArchivoAdjunto.Location = new System.Drawing.Point(642, 686);
            this.buttonArchivoAdjunto.Name = "buttonArchivoAdjunto";
            this.buttonArchivoAdjunto.Size = new System.Drawing.Size(88, 44);
            this.buttonArchivoAdjunto.TabIndex = 158;
            this.buttonArchivoAdjunto.Text = "ARCHIVO ADJUNTO";
            this.buttonArchivoAdjunto.UseVisualStyleBackColor = false;
            this.buttonArchivoAdjunto.Click += new System.EventHandler(this.buttonArchivoAdjunto_Click);
            this.buttonArchivoAdjunto.Enter += new System.EventHandler(this.buttonArchivoAdjunto_Enter);
            // 
            // textBoxArchivoAdjunto
            // 
            this.textBoxArchivoAdjunto.BackColor = System.Drawing.Color.LightSkyBlue;
            this.textBoxArchivoAdjunto.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxArchivoAdjunto.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxArchivoAdjunto.ForeColor = System.Drawing.Color.Black;
            this.textBoxArchivoAdjunto.Location = new System.Drawing.Point(120, 9);
            this.textBoxArchivoAdjunto.Name = "textBoxArchivoAdjunto";
            this.textBoxArchivoAdjunto.ReadOnly = true;
            this.textBoxArchivoAdjunto.Size = new System.Drawing.Size(469, 13);
            this.textBoxArchivoAdjunto.TabIndex = 160;
            this.textBoxArchivoAdjunto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelArchivoAdjunto
            // 
            this.labelArchivoAdjunto.AutoSize = true;
            this.labelArchivoAdjunto.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArchivoAdjunto.ForeColor = System.Drawing.Color.Black;
            this.labelArchivoAdjunto.Location = new System.Drawing.Point(3, 7);
            this.labelArchivoAdjunto.Name = "labelArchivoAdjunto";
            this.labelArchivoAdjunto.Size = new System.Drawing.Size(115, 16);
            this.labelArchivoAdjunto.TabIndex = 161;
            this.labelArchivoAdjunto.Text = "Archivo Adjunto:";
            // 
            // pictureBoxArchivoAdjunto
            // 
            this.pictureBoxArchivoAdjunto.Image = global::MensajeAlumno.Properties.Resources.Cerrar;
            this.pictureBoxArchivoAdjunto.Location = new System.Drawing.Point(595, 5);
            this.pictureBoxArchivoAdjunto.Name = "pictureBoxArchivoAdjunto";
            this.pictureBoxArchivoAdjunto.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxArchivoAdjunto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArchivoAdjunto.TabIndex = 162;
            this.pictureBoxArchivoAdjunto.TabStop = false;
            this.pictureBoxArchivoAdjunto.Click += new System.EventHandler(this.pictureBoxArchivoAdjunto_Click);
            // 
            // panelArchivoAdjunto
            // 
            this.panelArchivoAdjunto.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panelArchivoAdjunto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelArchivoAdjunto.Controls.Add(this.labelArchivoAdjunto);
            this.panelArchivoAdjunto.Controls.Add(this.pictureBoxArchivoAdjunto);
            this.panelArchivoAdjunto.Controls.Add(this.textBoxArchivoAdjunto);
            this.panelArchivoAdjunto.Location = new System.Drawing.Point(17, 729);
            this.panelArchivoAdjunto.Name = "panelArchivoAdjunto";
            this.panelArchivoAdjunto.Size = new System.Drawing.Size(624, 31);
            this.panelArchivoAdjunto.TabIndex = 163;
            this.panelArchivoAdjunto.Visible = false;
            // 
            // timerCerrando
            // 
            this.timerCerrando.Tick += new System.EventHandler(this.timerCerrando_Tick);
            // 
            // buttonFINALIZAR
            // 
            this.buttonFINALIZAR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.buttonFINALIZAR.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonFINALIZAR.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFINALIZAR.Location = new System.Drawing.Point(352, 599);
            this.buttonFINALIZAR.Name = "buttonFINALIZAR";
            this.buttonFINALIZAR.Size = new System.Drawing.Size(289, 24);
            this.buttonFINALIZAR.TabIndex = 165;
            this.buttonFINALIZAR.Text = "Terminar la conversación, NO se enviará ningún mensaje";
            this.buttonFINALIZAR.UseVisualStyleBackColor = false;
            this.buttonFINALIZAR.Click += new System.EventHandler(this.buttonFINALIZAR_Click);
            // 
            // mensaje2
            // 
            this.mensaje2.HeaderText = "mensaje2";
            this.mensaje2.Name = "mensaje2";
            this.mensaje2.ReadOnly = true;
            this.mensaje2.Width = 389;
            // 
            // mensaje
            // 
            this.mensaje.HeaderText = "mensaje";
            this.mensaje.Name = "mensaje";
            this.mensaje.ReadOnly = true;
            this.mensaje.Width = 389;
            // 
            // dataGridViewSIAE
            // 
            this.dataGridViewSIAE.AllowUserToAddRows = false;
            this.dataGridViewSIAE.AllowUserToDeleteRows = false;
            this.dataGridViewSIAE.AllowUserToResizeColumns = false;
            this.dataGridViewSIAE.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.DodgerBlue;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.DodgerBlue;
            this.dataGridViewSIAE.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewSIAE.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewSIAE.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewSIAE.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewSIAE.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSIAE.ColumnHeadersVisible = false;
            this.dataGridViewSIAE.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mensaje,
            this.mensaje2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSIAE.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewSIAE.GridColor = System.Drawing.Color.White;
            this.dataGridViewSIAE.Location = new System.Drawing.Point(31, 1);
            this.dataGridViewSIAE.MultiSelect = false;
            this.dataGridViewSIAE.Name = "dataGridViewSIAE";
            this.dataGridViewSIAE.ReadOnly = true;
            this.dataGridViewSIAE.RowHeadersVisible = false;
            this.dataGridViewSIAE.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSIAE.ShowCellErrors = false;
            this.dataGridViewSIAE.ShowCellToolTips = false;
            this.dataGridViewSIAE.ShowEditingIcon = false;
            this.dataGridViewSIAE.ShowRowErrors = false;
            this.dataGridViewSIAE.Size = new System.Drawing.Size(30, 30);
            this.dataGridViewSIAE.TabIndex = 2;
            this.dataGridViewSIAE.TabStop = false;
            this.dataGridViewSIAE.Visible = false;
            // 
            // panelConversacion
            // 
            this.panelConversacion.AutoScroll = true;
            this.panelConversacion.BackColor = System.Drawing.Color.LightYellow;
            this.panelConversacion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelConversacion.Controls.Add(this.labelCargando);
            this.panelConversacion.Location = new System.Drawing.Point(17, 98);
            this.panelConversacion.Name = "panelConversacion";
            this.panelConversacion.Size = new System.Drawing.Size(700, 480);
            this.panelConversacion.TabIndex = 166;
            this.panelConversacion.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelConversacion_Scroll);
            this.panelConversacion.Paint += new System.Windows.Forms.PaintEventHandler(this.panelConversacion_Paint);
            // 
            // labelCargando
            // 
            this.labelCargando.AutoSize = true;
            this.labelCargando.BackColor = System.Drawing.Color.LightYellow;
            this.labelCargando.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCargando.ForeColor = System.Drawing.Color.Black;
            this.labelCargando.Location = new System.Drawing.Point(252, 220);
            this.labelCargando.Name = "labelCargando";
            this.labelCargando.Size = new System.Drawing.Size(192, 37);
            this.labelCargando.TabIndex = 9;
            this.labelCargando.Text = "Cargando...";
            // 
            // panelEspera
            // 
            this.panelEspera.BackColor = System.Drawing.Color.Gold;
            this.panelEspera.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEspera.Controls.Add(this.panel3);
            this.panelEspera.Location = new System.Drawing.Point(1, 1);
            this.panelEspera.Margin = new System.Windows.Forms.Padding(4);
            this.panelEspera.Name = "panelEspera";
            this.panelEspera.Size = new System.Drawing.Size(30, 30);
            this.panelEspera.TabIndex = 167;
            this.panelEspera.Visible = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LemonChiffon;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.pictureBox1);
            this.panel3.Controls.Add(this.textBoxEspera);
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(370, 230);
            this.panel3.TabIndex = 122;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = global::MensajeAlumno.Properties.Resources.RELOJ;
            this.pictureBox1.Location = new System.Drawing.Point(53, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 140);
            this.pictureBox1.TabIndex = 121;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxEspera
            // 
            this.textBoxEspera.BackColor = System.Drawing.Color.LemonChiffon;
            this.textBoxEspera.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxEspera.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxEspera.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEspera.ForeColor = System.Drawing.Color.Black;
            this.textBoxEspera.Location = new System.Drawing.Point(2, 177);
            this.textBoxEspera.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxEspera.Multiline = true;
            this.textBoxEspera.Name = "textBoxEspera";
            this.textBoxEspera.ReadOnly = true;
            this.textBoxEspera.Size = new System.Drawing.Size(362, 34);
            this.textBoxEspera.TabIndex = 117;
            this.textBoxEspera.TabStop = false;
            this.textBoxEspera.Text = "Enviando el mensaje \r\nal correos del Alumno.";
            this.textBoxEspera.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxEspera.Enter += new System.EventHandler(this.textBoxEspera_Enter);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::MensajeAlumno.Properties.Resources.estudiente;
            this.pictureBox2.Location = new System.Drawing.Point(34, 33);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(40, 40);
            this.pictureBox2.TabIndex = 168;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::MensajeAlumno.Properties.Resources.persona;
            this.pictureBox3.Location = new System.Drawing.Point(648, 33);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(40, 40);
            this.pictureBox3.TabIndex = 169;
            this.pictureBox3.TabStop = false;
            // 
            // labelTitulo
            // 
            this.labelTitulo.AutoSize = true;
            this.labelTitulo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.labelTitulo.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitulo.ForeColor = System.Drawing.Color.Black;
            this.labelTitulo.Location = new System.Drawing.Point(132, 15);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(471, 32);
            this.labelTitulo.TabIndex = 170;
            this.labelTitulo.Text = "ENVIAR UN MENSAJE AL ALUMNO";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(289, 78);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(157, 16);
            this.label6.TabIndex = 172;
            this.label6.Text = "C O N V E R S A C I Ó N";
            // 
            // FormMensajeAlumno
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(734, 765);
            this.Controls.Add(this.panelEspera);
            this.Controls.Add(this.linkLabelDescargar);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelTitulo);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.panelConversacion);
            this.Controls.Add(this.buttonFINALIZAR);
            this.Controls.Add(this.buttonArchivoAdjunto);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelNCaracteresRestantes);
            this.Controls.Add(this.labelActualizoCorreos);
            this.Controls.Add(this.labelActualizoFoto);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonENVIAR);
            this.Controls.Add(this.textBoxMensaje);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelORIGEN);
            this.Controls.Add(this.panelArchivoAdjunto);
            this.Controls.Add(this.dataGridViewSIAE);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMensajeAlumno";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMensajeAlumno_FormClosing);
            this.Load += new System.EventHandler(this.FormMensajeAlumno_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArchivoAdjunto)).EndInit();
            this.panelArchivoAdjunto.ResumeLayout(false);
            this.panelArchivoAdjunto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSIAE)).EndInit();
            this.panelConversacion.ResumeLayout(false);
            this.panelConversacion.PerformLayout();
            this.panelEspera.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxMensaje;
        private System.Windows.Forms.Label labelORIGEN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Timer timerCarga;
        private System.Windows.Forms.Button buttonENVIAR;
        private System.Windows.Forms.Timer timerCargaDatosComplementarios;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelActualizoFoto;
        private System.Windows.Forms.Label labelActualizoCorreos;
        private System.Windows.Forms.ToolTip toolTipMsg;
        private System.Windows.Forms.Timer timerAjustaTopMost;
        private System.Windows.Forms.Label labelNCaracteresRestantes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Timer timerEnviarCorreo;
        private System.Windows.Forms.Button buttonArchivoAdjunto;
        private System.Windows.Forms.OpenFileDialog openFileDialogEnviar;
        private System.Windows.Forms.TextBox textBoxArchivoAdjunto;
        private System.Windows.Forms.Label labelArchivoAdjunto;
        private System.Windows.Forms.PictureBox pictureBoxArchivoAdjunto;
        private System.Windows.Forms.Panel panelArchivoAdjunto;
        private System.Windows.Forms.Timer timerCerrando;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button buttonFINALIZAR;
        private System.Windows.Forms.DataGridViewTextBoxColumn mensaje2;
        private System.Windows.Forms.DataGridViewTextBoxColumn mensaje;
        private System.Windows.Forms.DataGridView dataGridViewSIAE;
        private System.Windows.Forms.Panel panelConversacion;
        private System.Windows.Forms.Label labelCargando;
        private System.Windows.Forms.Panel panelEspera;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox textBoxEspera;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label labelTitulo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button linkLabelDescargar;
    }
}
