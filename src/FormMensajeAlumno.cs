/*
 * Shows one message thread between the logged-in staff user and a student for the current cycle
 * and period, and lets the user add to it. The constructor reads the database server's clock to
 * set AHORA, PERIODO and CLAVE_CICLO_ESCOLAR. Load starts one-shot timers that load the thread,
 * the student's details and the file notice once the form is up. The thread is held in the hidden
 * dataGridViewSIAE as row pairs, newest first, which panelConversacion_Paint draws as bubbles and
 * obtenFragmentoConversacion turns into mail HTML. After saving, the form mails the student or
 * just marks the thread finished, and each path closes through timerCerrando.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace MensajeAlumno
{
    public partial class FormMensajeAlumno : Form
    {
        /// <summary>
        /// Values from the constructor, except NOMBRE_ALUMNO (filled by
        /// timerCargaDatosComplementarios_Tick), MENSAJES_ENVIADOS (set by InsertarMensajeEnDGV for
        /// buttonENVIAR_Click), and PERIODO and CLAVE_CICLO_ESCOLAR (derived from AHORA). Empty
        /// strings mean "not known"; enviarCorreo and timerEnviarCorreo_Tick test the two mail
        /// fields against "".
        /// </summary>
        string CADENA_CONEXION = "";
        string NOMBRE_USUARIO = "";
        string NOMBRE_AUTORIDAD_CARGO = "";
        string CLAVE_CARRERA = "";
        string CLAVE_UNICA = "";
        string NOMBRE_ALUMNO = "";
        string CLAVE_CICLO_ESCOLAR = "";
        string PERIODO = "";
        string CORREO_JALVIVIO = "";
        string CORREO_PERSONAL = "";
        string MENSAJES_ENVIADOS = "";
        string ID_DEPENDENCIA = "";
        string NOMBRE_FACULTAD = "";

        /// <summary>
        /// Server time, not local time. It is set in the constructor and set again just before each
        /// send, so new rows, the merge window in cargaConversacion and the mail all use the
        /// database clock.
        /// </summary>
        DateTime AHORA = new DateTime();

        /// <summary>
        /// FUENTE_MENSAJE is used both to measure bubbles in calculaTamaRectangulo and to draw
        /// their text, so the two stay in step only while they share this one font.
        /// </summary>
        Font FUENTE_MENSAJE = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Point);
        Font FUENTE_FECHA = new Font("Arial", 8, FontStyle.Italic, GraphicsUnit.Point);
        StringFormat STR_FORMAT = new StringFormat(StringFormat.GenericTypographic);

        /// <summary>
        /// Set to true after the thread loads; the next paint then sizes the scroll area and
        /// scrolls to the bottom once, then clears it.
        /// </summary>
        Boolean CARGANDO_CONVERSAION = false;
        
        #region inicialización
        /// <summary>
        /// The fields must be set before the first consultaDatos call, because that call reads
        /// CADENA_CONEXION. InitializeComponent comes last, which works because nothing before it
        /// touches a control.
        /// </summary>
        public FormMensajeAlumno(string cadena_conexion, string nombre_usuario, string nombre_autoridad_cargo, string clave_carrera, string clave_unica, string correo_alumno, string correo_personal, string id_dependencia, string nombre_facultad)
        {
            CADENA_CONEXION = cadena_conexion;
            NOMBRE_USUARIO = nombre_usuario;
            NOMBRE_AUTORIDAD_CARGO = nombre_autoridad_cargo;
            CLAVE_CARRERA = clave_carrera;
            CLAVE_UNICA = clave_unica;
            CORREO_JALVIVIO = correo_alumno;
            CORREO_PERSONAL = correo_personal;
            ID_DEPENDENCIA = id_dependencia;
            NOMBRE_FACULTAD = nombre_facultad;

            // leer la fecha y hora actual del servidor de las BD
            DataTable consulta_ahora = new DataTable();
            // Uses the database server's clock so that period and cycle match the rows other
            // clients write. An empty result makes Rows[0] throw here, inside the constructor.
            consultaDatos(ref consulta_ahora, "SELECT GETDATE() AS actual");
            AHORA = DateTime.Parse(consulta_ahora.Rows[0]["actual"].ToString());

            int mes = AHORA.Month;
            int anio = AHORA.Year;

            // Months 5 to 10 are S1, and the cycle starts in that year. Other months are S2.
            // Months 11 and 12 also start the cycle in the current year, while months 1 to 4
            // belong to the cycle that began the year before. For year Y: month 6 gives S1
            // "Y-(Y+1)", month 11 gives S2 "Y-(Y+1)", and month 3 gives S2 "(Y-1)-Y".
            if (mes >= 5 && mes <= 10)
            {
                PERIODO = "S1";
                CLAVE_CICLO_ESCOLAR = anio + "-" + (anio + 1);
            }
            else
            {
                PERIODO = "S2";
                CLAVE_CICLO_ESCOLAR = (mes > 4 ? anio + "-" + (anio + 1) : (anio - 1) + "-" + anio);
            }

            InitializeComponent();
        }

        /// <summary>
        /// Only sizes and places the wait panel and starts the timers. The database work runs in
        /// the timer ticks, so the form and its "Cargando..." label show before the queries block
        /// the UI thread.
        /// </summary>
        private void FormMensajeAlumno_Load(object sender, EventArgs e)
        {   
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);            
            folderBrowserDialog1.Description = "Seleccione una carpeta para DESCARGAR los archivos que envió el Alumno.";            
            panelEspera.Location = new Point(177, 277);
            panelEspera.Size = new Size(379, 239);
            labelCargando.Visible = true;
            timerCarga.Start();
            timerCargaDatosComplementarios.Start();
            timerAjustaTopMost.Start();
        }

        /// <summary>
        /// The form opens with TopMost set so it comes to the front. This one-shot tick clears
        /// TopMost 200 ms later, so other windows can cover it again.
        /// </summary>
        private void timerAjustaTopMost_Tick(object sender, EventArgs e)
        {
            timerAjustaTopMost.Stop();
            this.TopMost = false;
        }
        
        /// <summary>
        /// One-shot, as each tick handler here stops its own timer first; a Windows Forms timer
        /// would otherwise fire again after the handler returns. If no student row is found,
        /// NOMBRE_ALUMNO stays "" (so the mail's "Para:" line is blank) and both flag labels keep
        /// "--".
        /// </summary>
        private void timerCargaDatosComplementarios_Tick(object sender, EventArgs e)
        {
            timerCargaDatosComplementarios.Stop();
            string consulta = " SELECT  clave_unica, apellido_paterno + ' ' + apellido_materno + ' ' + nombre AS nombre_alumno, CAST(actualizo_foto AS int) AS actualizo_foto, CAST(verificacion_correos AS int) AS verificacion_correos, CAST(Solicitud_Restaura_Correo AS int) AS Solicitud_Restaura_Correo " +
                              " FROM    Alumnos " +
                              " WHERE  (clave_unica = @clave_unica) "; 
            DataTable alumno = new DataTable();
            consultaDatos(ref alumno, consulta, new SqlParameter("@clave_unica", CLAVE_UNICA));

            if (alumno.Rows.Count > 0)
            {
                NOMBRE_ALUMNO = alumno.Rows[0]["nombre_alumno"].ToString().Trim();
                // The flags are cast to int in SQL, so the text is "0" or "1". Any value other
                // than "0", NULL included, shows "SI".
                labelActualizoFoto.Text = (alumno.Rows[0]["actualizo_foto"].ToString() == "0" ? "NO" : "SI");
                labelActualizoCorreos.Text = (alumno.Rows[0]["verificacion_correos"].ToString() == "0" ? "NO" : "SI");                
            }            
        }

        /// <summary>
        /// Loads the thread first, because cargaConversacion sets con_archivos, which
        /// revisaSiHayArchivos needs. Then it sets CARGANDO_CONVERSAION and forces a paint so the
        /// panel scrolls to the newest message.
        /// </summary>
        private void timerCarga_Tick(object sender, EventArgs e)
        {
            timerCarga.Stop();
                        
            char con_archivos = 'N';
            cargaConversacion(ref con_archivos);
            revisaSiHayArchivos(con_archivos);

            labelCargando.Visible = false;
            CARGANDO_CONVERSAION = true;
            panelConversacion.Refresh();            
        }

        /// <summary>
        /// Elimina de la BD los archivos vencidos, pone con_archivos=0 a los alumnos que ya no tienen archivos
        /// y muestra si el ALUMNO ha enviado archivos.
        /// </summary>
        /// <param name="con_archivos">'S' si al cargar la conversación algún mensaje del ALUMNO tenía archivos.</param>
        private void revisaSiHayArchivos(char con_archivos)
        {
            // Eliminarlos de la BD los archivos (me regresa los ID de los alumnos que les eliminé un archivo a lo mucho)
            string claves_unicas_cambiar = eliminarArchivosBD();
            
            // Cambiar el campo con_archivos a 0 en la tabla de conversacionAvisos, de los archivos que ya no tengo
            DataTable archivos_por_checar = revisaArchivosBD(claves_unicas_cambiar, false);
            // claves_unicas_cambiar lists students who lost at least one file. archivos_por_checar
            // lists those who still have files for this career, and only the rest get their
            // con_archivos flag cleared.
            actualizaBanderaConArchivos(claves_unicas_cambiar, archivos_por_checar);
                   
            
            // Si se pregunta si HAY en el caso de que cuando se cargaron los mensajes se contó al menos un mensaje de los del ALUMNO con conlo_archivos=1
            if (con_archivos == 'S')
            {                
                // Counts files only when a loaded student message had con_archivos set. For one
                // student key the grouped query returns at most one row.
                DataTable archivos_disponibles = revisaArchivosBD(CLAVE_UNICA, true); 
                linkLabelDescargar.Visible = (archivos_disponibles.Rows.Count > 0);                                    
                // No row or a count of "0" gives empty text. A count of "1" gives the singular
                // sentence, and any other count is written into the plural sentence, for example
                // "El alumno le ha enviado 3 archivos".
                linkLabelDescargar.Text = (archivos_disponibles.Rows.Count == 0 ? "" : (archivos_disponibles.Rows[0]["n_archivos"].ToString() == "0" ? "" : (archivos_disponibles.Rows[0]["n_archivos"].ToString() == "1" ? "El alumno le ha enviado un archivo" : "El alumno le ha enviado " + archivos_disponibles.Rows[0]["n_archivos"].ToString() + " archivos")));                
            }
            else // NO hay archivos
            {                                
                linkLabelDescargar.Visible = false;
                linkLabelDescargar.Text = "";
            }
        }

        /// <summary>
        /// Takes the comma list of students who lost files and removes those still listed in
        /// con_archivos. It then clears con_archivos on their rows addressed to this career, and
        /// only on rows where it is 1.
        /// </summary>
        private void actualizaBanderaConArchivos(string claves, DataTable con_archivos)
        {
            // The commas around the list let each key be matched whole, so key "12" never matches
            // inside "123".
            claves = "," + claves + ",";
            // The while loop is needed for adjacent repeats. In ",A,A," one Replace of ",A,"
            // leaves ",A,", because the two matches share a comma, so a second pass gives ",".
            // Repeats come from eliminarArchivosBD returning one key per deleted file.
            for (int n = 0; n < con_archivos.Rows.Count; n++)
                while (claves.Contains("," + con_archivos.Rows[n]["clave_unica"].ToString() + ","))
                    claves = claves.Replace("," + con_archivos.Rows[n]["clave_unica"].ToString() + ",", ",");
            claves = claves.Trim(',');

            // An empty list, because nothing was deleted or every student still has files, skips
            // the UPDATE, since an empty IN list would not be valid SQL.
            if (claves != "")
            {
                List<SqlParameter> parametros = new List<SqlParameter>();
                string consulta = " UPDATE dbo.ConversacionAvisos " +
                                  " SET con_archivos = 0 " +
                                  " WHERE (id_origen IN (" + listaParametros(claves, parametros) + ")) AND(id_destino = @clave_carrera) AND(ISNULL(CONVERT(INT, con_archivos), 0) = 1); ";
                parametros.Add(new SqlParameter("@clave_carrera", CLAVE_CARRERA));
                DataTable resultado = new DataTable();                
                consultaDatos(ref resultado, consulta, parametros.ToArray());				
            }
        }
        
        /// <summary>
        /// Returns one row per student in the list who still has files for this career. When
        /// cuenta_archivos is true, each row also carries n_archivos, the file count. An empty list
        /// returns an empty table with no columns, and callers only test Rows.Count on it.
        /// </summary>
        private DataTable revisaArchivosBD(string claves_unicas, bool cuenta_archivos)
        {
            DataTable archivos = new DataTable();
            if (claves_unicas != "")
            {
                List<SqlParameter> parametros = new List<SqlParameter>();
                // The GROUP BY on clave_unica makes COUNT the number of file rows per student.
                string cuenta = (cuenta_archivos ? ", COUNT(clave_unica) AS n_archivos " : "");
                string consulta = " SELECT clave_unica " + cuenta +
		                          " FROM dbo.ConversacionAvisos_Archivos " +
		                          " WHERE (clave_unica IN(" + listaParametros(claves_unicas, parametros) + ")) AND(destino = @clave_carrera) " +
		                          " GROUP BY clave_unica ";                            
                parametros.Add(new SqlParameter("@clave_carrera", CLAVE_CARRERA));
                consultaDatos(ref archivos, consulta, parametros.ToArray());                
            }
            return archivos;
        }

        // Convierte "[1],[2],[3]" en "@clave0,@clave1,@clave2" y agrega los parámetros correspondientes
        private string listaParametros(string claves, List<SqlParameter> parametros)
        {
            // Adds one parameter per comma-separated item, named @clave0, @clave1 and so on, to
            // the list the caller then passes to the command. An empty string still gives one item
            // and so one parameter with value "". The names restart at 0 on each call, so one list
            // should get only one call.
            string nombres = "";
            string[] lista = claves.Split(',');
            for (int n = 0; n < lista.Length; n++)
            {
                nombres += (n == 0 ? "" : ",") + "@clave" + n;
                parametros.Add(new SqlParameter("@clave" + n, lista[n]));
            }
            return nombres;
        }

        /// <summary>
        /// Returns the keys of the deleted rows joined by commas, with one entry per deleted file,
        /// so repeats are possible. If the DELETE fails, the error is swallowed and the result is
        /// "", so loading goes on as if nothing was deleted.
        /// </summary>
        private string eliminarArchivosBD()
        {
            string claves = "";
            DataTable eliminados = new DataTable();
            try 
            {
                // Eliminar los que ya llevan una semana de haberse visto o de llevar 14 días desde el envío y nunca se miraron
                string borra = " DELETE FROM dbo.ConversacionAvisos_Archivos " +
                               " OUTPUT DELETED.clave_unica " +
                               " WHERE ((fecha_revision IS NOT NULL) AND(CONVERT(VARCHAR, fecha_revision, 111) <= CONVERT(VARCHAR, DATEADD(day, -7, GETDATE()), 111))) " +
                               " OR ((fecha_revision IS NULL) AND(CONVERT(VARCHAR, fecha_envio, 111) <= CONVERT(VARCHAR, DATEADD(day, -14, GETDATE()), 111))) ";
                // Style 111 turns both sides into yyyy/mm/dd text, so the limits are compared by
                // calendar day and the time of day is ignored. Fill returns the OUTPUT rows from
                // the DELETE as an ordinary result table.
                consultaDatos(ref eliminados, borra);
            }
            catch { }

            for (int i = 0; i < eliminados.Rows.Count; i++)
                claves += eliminados.Rows[i]["clave_unica"].ToString() + ",";
            
            return claves.TrimEnd(',');

        }

        /// <summary>
        /// Fills dataGridViewSIAE from the database, newest first. Each shown message takes two
        /// rows: the date at index 2j and the text at 2j+1, in column 1 (mensaje2) for the student
        /// and column 0 (mensaje) for staff. con_archivos comes back as 'S' if any student message
        /// has its file flag set.
        /// </summary>
        private void cargaConversacion(ref char con_archivos)
        {
            // The key expression builds "<origen><destino>", then removes the career key and the
            // staff user's name. For origin "A1" and destination career "C9" this gives "<C9>"
            // removed from "<A1><C9>", leaving "<A1>". So a row matches only when the other side
            // is this student, in either direction.
            string consulta = " SELECT     REPLACE(REPLACE('<' + dbo.ConversacionAvisos.id_origen + '><' + dbo.ConversacionAvisos.id_destino + '>', '<' + dbo.AutoridadesCargos.clave_carrera + '>', ''), '<' + dbo.AutoridadesCargos.NombreUsuario + '>', '') AS clave_unica, " +
                              " ConversacionAvisos.id_mensaje, ConversacionAvisos.id_origen, ConversacionAvisos.id_destino, ConversacionAvisos.tipo_mensaje, ConversacionAvisos.fecha_hora, ConversacionAvisos.txt_mensaje, "+
                              " ConversacionAvisos.conversacion_finalizada, AutoridadesCargos.nombre_autoridad_cargo, ISNULL(CONVERT(INT, ConversacionAvisos.con_archivos), 0) AS con_archivos " +
                              " FROM       ConversacionAvisos INNER JOIN " +
                              "             AutoridadesCargos ON ConversacionAvisos.clave_carrera = AutoridadesCargos.clave_carrera " +
                              " WHERE     (ConversacionAvisos.clave_ciclo_escolar = '" + CLAVE_CICLO_ESCOLAR + "') AND(ConversacionAvisos.periodo = '" + PERIODO + "') AND(AutoridadesCargos.clave_carrera = @clave_carrera) AND " +
                              "            (REPLACE(REPLACE('<' + dbo.ConversacionAvisos.id_origen + '><' + dbo.ConversacionAvisos.id_destino + '>', '<' + dbo.AutoridadesCargos.clave_carrera + '>', ''), '<' + dbo.AutoridadesCargos.NombreUsuario + '>', '') = '<' + @clave_unica + '>') " + 
                              " ORDER BY   clave_unica, ConversacionAvisos.fecha_hora DESC ";
                
            DataTable conversacion = new DataTable();            
            consultaDatos(ref conversacion, consulta, new SqlParameter("@clave_carrera", CLAVE_CARRERA), new SqlParameter("@clave_unica", CLAVE_UNICA));

            textBoxMensaje.Text = "";
            dataGridViewSIAE.Rows.Clear();            
            Boolean es_del_alumno = false;
            string nombre = "";
            DateTime fecha_anterior = new DateTime();
            DateTime fecha_actual = AHORA;
            // i walks the query rows and j counts the pairs shown so far. A staff row that gets
            // merged into the previous pair does not advance j.
            for (int i = 0, j = 0; i < conversacion.Rows.Count; i++)
            {
                es_del_alumno = (conversacion.Rows[i]["id_origen"].ToString().Trim() == CLAVE_UNICA);
                // Messages written by a different staff user get their role name added to the date
                // row. Student rows ignore this value.
                nombre = (conversacion.Rows[i]["id_origen"].ToString() == NOMBRE_USUARIO ? "" : "   (" + conversacion.Rows[i]["nombre_autoridad_cargo"].ToString() + ")");
                if (es_del_alumno)
                {
                    try
                    {
                        dataGridViewSIAE.Rows.Add();                        
                        dataGridViewSIAE.Rows[(j * 2)].Cells[1].Value = conversacion.Rows[i]["fecha_hora"].ToString();
                        dataGridViewSIAE.Rows.Add();
                        dataGridViewSIAE.Rows[(j * 2) + 1].Cells[1].Value = conversacion.Rows[i]["txt_mensaje"].ToString();
                        dataGridViewSIAE.Rows[(j * 2) + 1].Cells[1].Style.ForeColor = Color.Green;
                        dataGridViewSIAE.Rows[(j * 2) + 1].Cells[1].Style.SelectionForeColor = Color.Green;

                        // Only a student message can raise the file flag, and once it is 'S' it
                        // stays so.
                        if (con_archivos == 'N')
                            if (conversacion.Rows[i]["con_archivos"].ToString() == "1") 
                                con_archivos = 'S';

                        j++;
                    }
                    catch
                    {
                        // On an error in the rows, the form shows the wait message and closes. The
                        // same happens in E2 and E3.
                        MessageBox.Show("Debes espera un momento antes de poder enviar otro mensaje a éste Alumno(a).\r\nCódigo de excepción: E1", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                    }
                }
                else
                {
                    fecha_anterior = DateTime.Parse(conversacion.Rows[i]["fecha_hora"].ToString());
                    TimeSpan diferencia = fecha_actual - fecha_anterior;
                    decimal valor_abs = (decimal)Math.Abs(diferencia.TotalSeconds);
                    // A staff row more than 10 seconds from the last shown staff pair starts a new
                    // pair. The first pair is measured against AHORA. buttonENVIAR_Click saves
                    // long text as chunks one second apart, so chunks of one send fall inside this
                    // window and are joined back together.
                    if (valor_abs > 10)
                    {
                        try
                        {
                            dataGridViewSIAE.Rows.Add();
                            dataGridViewSIAE.Rows[(j * 2)].Cells[0].Value = conversacion.Rows[i]["fecha_hora"].ToString() + nombre;
                            dataGridViewSIAE.Rows.Add();
                            dataGridViewSIAE.Rows[(j * 2) + 1].Cells[0].Value = conversacion.Rows[i]["txt_mensaje"].ToString();                            
                            // The window moves to each new pair's time. Rows merged into that pair
                            // do not move it, so every chunk of a send is measured against the
                            // same anchor.
                            fecha_actual = fecha_anterior;
                            j++;
                        }
                        catch
                        {
                            MessageBox.Show("Debes espera un momento antes de poder enviar otro mensaje a éste Alumno(a).\r\nCódigo de excepción: E2", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            string txt = conversacion.Rows[i]["txt_mensaje"].ToString();  
                            // The rows arrive newest first, so the earlier chunk is put in front
                            // of the later one, which restores the original text order. When no
                            // pair has been shown yet (j is 0), the index is -1 and the E3 path
                            // runs. It also runs when the previous pair is a student's, because
                            // that text cell in column 0 is null.
                            string txt_previo = dataGridViewSIAE.Rows[((j-1)*2) + 1].Cells[0].Value.ToString();
                            dataGridViewSIAE.Rows[((j-1)*2) + 1].Cells[0].Value = txt + txt_previo;
                        }
                        catch
                        {
                            MessageBox.Show("Debes espera un momento antes de poder enviar otro mensaje a éste Alumno(a).\r\nCódigo de excepción: E3", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Close();
                        }
                    }
                }
            }
            textBoxMensaje.Focus();
        }

        
        /// <summary>
        /// Método para calcular el último id_mensaje en la tabla de ConversacionAvisos.
        /// </summary>
        /// <returns>el número correspondiente al siguiente ID</returns>
        private decimal calculaUltimoIDconversacionAvisos()
        {
            // The highest id_mensaje is looked up per cycle, period and career, not per student.
            // So ids count up across all threads of one career.
            string consulta = " SELECT    TOP(1) id_mensaje AS ultimo_id " +
                              " FROM      ConversacionAvisos " +
                              " WHERE     (clave_ciclo_escolar = '" + CLAVE_CICLO_ESCOLAR + "') AND(periodo = '" + PERIODO + "') AND(clave_carrera = @clave_carrera) " +
                              " ORDER BY  ultimo_id DESC ";
            
            DataTable resultados = new DataTable();
            consultaDatos(ref resultados, consulta, new SqlParameter("@clave_carrera", CLAVE_CARRERA));

            decimal ultimo_ID = -1;

            try
            {
                ultimo_ID = Convert.ToInt32(resultados.Rows[0]["ultimo_id"].ToString());
            }
            catch
            {
                ultimo_ID = -1;
            }

            // An empty result, a value that does not parse as Int32, or a non-positive id all give
            // 1. Otherwise the result is the last id plus one, for example 41 gives 42.
            if (ultimo_ID <= 0)            
                return 1;            
            else            
                return (ultimo_ID + 1);
                        
        }

        private void enviarCorreo()
        {
            // When either address is known, the wait panel is shown and the send is left to a 13
            // ms timer, so the panel can paint before the send blocks the UI. With no address, the
            // thread is only marked finished and the form closes.
            if (CORREO_JALVIVIO != "" || CORREO_PERSONAL != "")
            {
                panelEspera.Visible = true;
                timerEnviarCorreo.Start();
            }
            else
            {                
                finalizaConversacion(CLAVE_CICLO_ESCOLAR, PERIODO, CLAVE_CARRERA, NOMBRE_USUARIO, CLAVE_UNICA);
                timerCerrando.Start();
            }
        }

        /// <summary>
        /// Maps the dependency id to the logo resource put into the mail; any id not listed gets
        /// the first logo.
        /// </summary>
        private string obtenLogo()
        {
            if (ID_DEPENDENCIA == "015")
                return MensajeAlumno.Properties.Resources.habitat_base64;
            else if (ID_DEPENDENCIA == "011")
                return MensajeAlumno.Properties.Resources.estomatologia_base64;
            else if (ID_DEPENDENCIA == "019")
                return MensajeAlumno.Properties.Resources.economia_base64;
            else if (ID_DEPENDENCIA == "020")
                return MensajeAlumno.Properties.Resources.derecho_base64;
            else if (ID_DEPENDENCIA == "009")
                return MensajeAlumno.Properties.Resources.medicina_base64;
            else if (ID_DEPENDENCIA == "018")
                return MensajeAlumno.Properties.Resources.contaduria_base64;
            else
                return MensajeAlumno.Properties.Resources.habitat_base64;
        }

        /// <summary>
        /// Maps the dependency id to the link put into the mail; any id not listed falls to the
        /// last, default link.
        /// </summary>
        private string obtenUrl()
        {
            if (ID_DEPENDENCIA == "015")
                return "http://escolar.habitat.example";
            else if (ID_DEPENDENCIA == "011")
                return "http://escolar.estomatologia.example";
            else if (ID_DEPENDENCIA == "019")
                return "http://alumnos.economia.example";
            else if (ID_DEPENDENCIA == "020")
                return "http://escolar.derecho.example";
            else if (ID_DEPENDENCIA == "009")
                return "http://escolar.medicina.example";
            else if (ID_DEPENDENCIA == "018")
                return "http://alumnos.contaduria.example";
            else
                return "http://google.com";
        }

        #endregion
                
        #region MENSAJES enviados

        /// <summary>
        /// Returns false, and changes no row, when the text is empty after trimming. Otherwise it
        /// puts two rows at the top of the grid (newest first), with the server time and the text
        /// in the staff column, then clears the text box, whose TextChanged handler resets the
        /// character counter.
        /// </summary>
        private bool InsertarMensajeEnDGV()
        {
            // Quitarle espacios entre renglones al mensaje para que no aparezcan 10000 renglones cuando se agreguen LF y CR de más: COSA FEEEA
            textBoxMensaje.Text = textBoxMensaje.Text.Trim(new char[] { ' ', '\r', '\n' });

            // Copiar los mensajes ingresados
            MENSAJES_ENVIADOS = textBoxMensaje.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");

            // Line breaks are first collapsed to "\n" and then widened to "\r\n". A lone LF
            // becomes CRLF, and an existing CRLF is not doubled.
            if (MENSAJES_ENVIADOS != "")
            {
                // The server's now is read again, so the message is shown, saved and mailed
                // with the time it is sent rather than the time the form opened.
                DataTable consulta_ahora = new DataTable();
                consultaDatos(ref consulta_ahora, "SELECT GETDATE() AS actual");
                AHORA = DateTime.Parse(consulta_ahora.Rows[0]["actual"].ToString());

                // Escribir en el datagridview y mostrar los mensajes enviados.
                dataGridViewSIAE.Rows.Insert(0, 2);
                dataGridViewSIAE.Rows[0].Cells[0].Value = AHORA.ToString();
                dataGridViewSIAE.Rows[1].Cells[0].Value = textBoxMensaje.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"); 
                textBoxMensaje.Text = "";
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Cuts the text into pieces of at most tama characters, in order. With tama 1000, a
        /// 2500-character text gives pieces of 1000, 1000 and 500. An empty text gives an empty
        /// array, because the last piece is added only when it is not empty.
        /// </summary>
        private string[] parteMensage(string mensaje, int tama)
        {
            string frase = "";
            List<string> mensajes = new List<string>();
            for (int i = 0, j = 0; i < mensaje.Length; i++, j++)
            {
                if (j == tama)
                {
                    j = 0;
                    mensajes.Add(frase);
                    frase = "";
                }
                frase += mensaje[i].ToString();
            }
            if (frase != "")
            {
                mensajes.Add(frase);
            }

            return mensajes.ToArray();
        }

        /// <summary>
        /// The message must be put in the grid first, since InsertarMensajeEnDGV also refreshes
        /// AHORA and sets MENSAJES_ENVIADOS, which the loop below saves. Only after every chunk is
        /// stored is the mail or the close started.
        /// </summary>
        private void buttonENVIAR_Click(object sender, EventArgs e)
        {
            // Escribir el mensaje en el datagridview
            if (InsertarMensajeEnDGV())
            {
                // PARTIR EN MENSAJES DE MÁXIMO 1000 caracteres
                string[] mensajes = parteMensage(MENSAJES_ENVIADOS, 1000);

                // guardar cada mensaje en la base de datos
                decimal ID_MENSAJE = 0;

                // ordenar datos de envío a base de datos
                DateTime fecha = AHORA;

                // The id is looked up again for each chunk, so every insert sees the one before
                // it. Each chunk is stamped one second after the last, which cargaConversacion's
                // 10-second window later joins back into one message.
                for (int i = 0; i < mensajes.Length; i++)
                {
                    // Escribir en la base de datos.
                    ID_MENSAJE = calculaUltimoIDconversacionAvisos();
                    // Built as fixed-width "yyyy-MM-dd HH:mm:ss" to match CONVERT style 120 in the
                    // INSERT, so the value does not depend on the client culture. For example,
                    // 7:05:09 on day 3 of month 2 gives "…-02-03 07:05:09".
                    string AHORA_ = fecha.Year.ToString().PadLeft(4, '0') + "-" + fecha.Month.ToString().PadLeft(2, '0') + "-" + fecha.Day.ToString().PadLeft(2, '0') + " " + fecha.Hour.ToString().PadLeft(2, '0') + ":" + fecha.Minute.ToString().PadLeft(2, '0') + ":" + fecha.Second.ToString().PadLeft(2, '0');
                    // Single quotes in the text are doubled to keep the SQL string literal intact.
                    // The row is saved as sent by the staff user to the student, not finished.
                    string insertaMensaje = " INSERT INTO ConversacionAvisos (id_mensaje, clave_ciclo_escolar, periodo, clave_carrera, tipo_mensaje, id_origen, id_destino, fecha_hora, txt_mensaje, conversacion_finalizada) " +
                                            " VALUES(" + ID_MENSAJE.ToString() + ", '" + CLAVE_CICLO_ESCOLAR + "', '" + PERIODO + "', @clave_carrera, '01', @nombre_usuario, @clave_unica, CONVERT(DATETIME, '" + AHORA_ + "', 120), '" + mensajes[i].Replace("'", "''") + "', 0) ";
                    DataTable insercionMensaje = new DataTable();
                    consultaDatos(ref insercionMensaje, insertaMensaje, new SqlParameter("@clave_carrera", CLAVE_CARRERA), new SqlParameter("@nombre_usuario", NOMBRE_USUARIO), new SqlParameter("@clave_unica", CLAVE_UNICA));

                    fecha = fecha.AddSeconds(1);
                }

                enviarCorreo();
            }
            else
                MessageBox.Show("Falta escribir el mensaje.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Sets conversacion_finalizada on every unfinished row of this student's thread in the
        /// given cycle, period and career. It uses the same origin/destination key match as
        /// cargaConversacion. Rows whose flag is NULL cast to NULL, so they do not match '0' and
        /// are left as they are.
        /// </summary>
        private void finalizaConversacion(string clave_ciclo_escolar, string periodo, string clave_carrera, string nombre_usuario, string clave_unica)
        {
            string query = " UPDATE  ConversacionAvisos " +
                           " SET     conversacion_finalizada = 1 " +
                           " WHERE   (ConversacionAvisos.clave_ciclo_escolar = @clave_ciclo_escolar) AND(ConversacionAvisos.periodo = @periodo) AND(CAST(CAST(conversacion_finalizada AS int) AS varchar(1)) = '0') AND " +
                           "          (ConversacionAvisos.clave_carrera = @clave_carrera) AND " +
                           "          (REPLACE(REPLACE('<' + dbo.ConversacionAvisos.id_origen + '><' + dbo.ConversacionAvisos.id_destino + '>', '<' + @clave_carrera + '>', ''), '<' + @nombre_usuario + '>', '') = '<' + @clave_unica + '>') ";
            DataTable finaliza = new DataTable();
            consultaDatos(ref finaliza, query,
                new SqlParameter("@clave_ciclo_escolar", clave_ciclo_escolar),
                new SqlParameter("@periodo", periodo),
                new SqlParameter("@clave_carrera", clave_carrera),
                new SqlParameter("@nombre_usuario", nombre_usuario),
                new SqlParameter("@clave_unica", clave_unica));
        }

        /// <summary>
        /// Stops every timer, so a tick still queued can't load, send or call Close again on a form
        /// that is closing.
        /// </summary>
        private void FormMensajeAlumno_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerCarga.Stop();
            timerCargaDatosComplementarios.Stop();
            timerAjustaTopMost.Stop();
            timerEnviarCorreo.Stop();
            timerCerrando.Stop();
            
        }

        /// <summary>
        /// Moves focus away from the read-only wait text whenever it gets focus.
        /// </summary>
        private void textBoxEspera_Enter(object sender, EventArgs e)
        {
            pictureBox1.Focus();
        }

        /// <summary>
        /// Copies one address into the other when one is empty, so both mail arguments get a value.
        /// It fills the HTML template by replacing placeholders, then sends. A send error only
        /// shows a message: the thread is still marked finished and the form still closes.
        /// </summary>
        private void timerEnviarCorreo_Tick(object sender, EventArgs e)
        {
            timerEnviarCorreo.Stop();

            if (CORREO_JALVIVIO == "")
                CORREO_JALVIVIO = CORREO_PERSONAL;
            else if (CORREO_PERSONAL == "")
                CORREO_PERSONAL = CORREO_JALVIVIO;

            // Crear el EMISOR
            string EMISOR = "De:&nbsp;" + NOMBRE_AUTORIDAD_CARGO + "<br/>Para:&nbsp;" + NOMBRE_ALUMNO;
            
            // Obtener la plantilla
            string PLANTILLA = MensajeAlumno.Properties.Resources.PlantillaCorreo;

            // Remplazar IMG_UNI
            PLANTILLA = PLANTILLA.Replace("[MAIL_IMG_UNI]", MensajeAlumno.Properties.Resources.jalvivio_base64);

            // Remplazar IMG_FAC  
            PLANTILLA = PLANTILLA.Replace("[MAIL_IMG_FAC]", obtenLogo());

            // Remplazar NOMBRE FACULTAD
            PLANTILLA = PLANTILLA.Replace("[MAIL_NOM_FAC]", NOMBRE_FACULTAD.Replace("-", "<br />"));

            // Remplazar EMISOR
            PLANTILLA = PLANTILLA.Replace("[MAIL_EMISOR]", EMISOR);

            // Remplazar título
            PLANTILLA = PLANTILLA.Replace("[NOMBRE_AUTORIDAD_CARGO]", NOMBRE_AUTORIDAD_CARGO);

            // Remplazar MENSAJE
            PLANTILLA = PLANTILLA.Replace("[MAIL_MSJ]", obtenFragmentoConversacion());

            // Remplazar MAIL_URL_FAC
            PLANTILLA = PLANTILLA.Replace("[MAIL_URL_FAC]", obtenUrl());

            // Enviar Correo.
            EnviarCorreo.Enviar Mail = new EnviarCorreo.Enviar(ID_DEPENDENCIA, NOMBRE_FACULTAD);

            // The attachment counts only while its panel is shown. Closing the panel in
            // pictureBoxArchivoAdjunto_Click drops it even if the path text is still there.
            string ruta = "";
            string archivo = "";
            if (panelArchivoAdjunto.Visible)
                obtenRutaYArchivo(ref ruta, ref archivo);
            
            try
            {
                // The subject uses the faculty name up to its first '-', while the body header
                // above replaces each '-' with a line break.
                Mail.Enviar_Correo(CORREO_PERSONAL, CORREO_JALVIVIO, "JALVIVIO " + NOMBRE_FACULTAD.Split('-')[0], PLANTILLA, ruta, archivo, false);
            }
            catch 
            {
                MessageBox.Show("No se ha podido enviar el correo al Alumno.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finalizaConversacion(CLAVE_CICLO_ESCOLAR, PERIODO, CLAVE_CARRERA, NOMBRE_USUARIO, CLAVE_UNICA);
            timerCerrando.Start();
        }

        /// <summary>
        /// Splits the chosen path at its last backslash, and the folder keeps its trailing
        /// backslash. For example, "C:\docs\a.pdf" gives "C:\docs\" and "a.pdf". A path without a
        /// backslash gives an empty folder and the whole text as the file name.
        /// </summary>
        private void obtenRutaYArchivo(ref string ruta, ref string archivo)
        {
            int pos = textBoxArchivoAdjunto.Text.LastIndexOf('\\') + 1;
            ruta = textBoxArchivoAdjunto.Text.Substring(0, pos);
            archivo = textBoxArchivoAdjunto.Text.Substring(pos, textBoxArchivoAdjunto.Text.Length - pos);
        }

        /// <summary>
        /// Builds the mail body from the grid pairs, newest first. The staff column is used when it
        /// holds text and the student column otherwise. A date header is added whenever the day
        /// changes between pairs. Row 0 must exist, which holds after a send because
        /// InsertarMensajeEnDGV has just added the new pair there.
        /// </summary>
        private string obtenFragmentoConversacion()
        {
            string HTML_RESULTADO = "";
            int i = 0;
            DateTime fecha_actual = AHORA;
            DateTime fecha_anterior = new DateTime();
            Boolean lo_alcance = false;

            // plantillas
            string frag_f = MensajeAlumno.Properties.Resources.plantilla_msj_fecha;
            string frag_a = MensajeAlumno.Properties.Resources.plantilla_msj_autoridad;
            string frag_us = MensajeAlumno.Properties.Resources.plantilla_msj_alumno;
            
            do
            {
                string origen = (dataGridViewSIAE.Rows[i].Cells["mensaje"].Value == null ? "mensaje2" : (dataGridViewSIAE.Rows[i].Cells["mensaje"].Value.ToString() == "" ? "mensaje2" : "mensaje"));
                if (origen == "mensaje2")
                    lo_alcance = true;

                // Only the part before the first space is parsed. That drops the time and the
                // role-name suffix that cargaConversacion adds to staff date rows.
                fecha_actual = DateTime.Parse(dataGridViewSIAE.Rows[i].Cells[origen].Value.ToString().Split(' ')[0]);

                if (fecha_actual != fecha_anterior)
                    HTML_RESULTADO += frag_f.Replace("[MAIL_MSJ_FECHA]", fecha_actual.Day.ToString() + "/" + fecha_actual.Month.ToString() + "/" + fecha_actual.Year.ToString());

                // Line breaks are turned into "&nbsp;<br />" after the fragment is placed in the
                // template. So breaks in the template are converted as well as those in the
                // message.
                if (origen == "mensaje2")
                    HTML_RESULTADO += frag_us.Replace("[MAIL_MSJ_ALUMNO]", dataGridViewSIAE.Rows[i + 1].Cells[origen].Value.ToString()).Replace("\r\n", "\n").Replace("\n", "&nbsp;<br />");
                else
                    HTML_RESULTADO += frag_a.Replace("[MAIL_MSJ_AUTORIDAD]", dataGridViewSIAE.Rows[i + 1].Cells[origen].Value.ToString()).Replace("\r\n", "\n").Replace("\n", "&nbsp;<br />");

                // Stops only after a student message has been seen and a gap of more than 7 days
                // appears between two pairs. The pair after the gap is already added. For example,
                // with staff on day D, the student on day D, then staff on day D-10, all three are
                // added and the loop then stops.
                if (Math.Abs((fecha_actual - fecha_anterior).TotalDays) > 7 & lo_alcance)
                    break;

                fecha_anterior = fecha_actual;
                i += 2;
            } while (i < dataGridViewSIAE.Rows.Count);

            return HTML_RESULTADO;
        }
        #endregion

        private void textBoxMensaje_TextChanged(object sender, EventArgs e)
        {
            calculaCaracteresFaltantes();
        }

        /// <summary>
        /// Accepts a file of at most 2,100,000 bytes. A larger file shows the size message, and any
        /// file chosen earlier stays as it was.
        /// </summary>
        private void buttonArchivoAdjunto_Click(object sender, EventArgs e)
        {           
            DialogResult result = openFileDialogEnviar.ShowDialog(); // Show the dialog.
            
            if (result == DialogResult.OK) // ACEPTAR
            {
                FileInfo fi = new FileInfo(openFileDialogEnviar.FileName);                
                if (fi.Length <= 2100000)
                {
                    textBoxArchivoAdjunto.Text = openFileDialogEnviar.FileName;
                    panelArchivoAdjunto.Visible = true;
                }
                else
                    MessageBox.Show("El archivo es demasiado grande, debe ser de 2 MB como máximo.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonArchivoAdjunto_Enter(object sender, EventArgs e)
        {
            labelTitulo.Focus();
        }

        private void buttonENVIAR_Enter(object sender, EventArgs e)
        {
            labelTitulo.Focus();
        }

        private void pictureBoxArchivoAdjunto_Click(object sender, EventArgs e)
        {
            textBoxArchivoAdjunto.Text = "";
            panelArchivoAdjunto.Visible = false;
        }

        /// <summary>
        /// Closing from a timer tick lets the click or send handler that started it return first.
        /// </summary>
        private void timerCerrando_Tick(object sender, EventArgs e)
        {
            timerCerrando.Stop();
            this.Close();
        }

        /// <summary>
        /// Marks the thread finished without saving or mailing the text that was typed.
        /// </summary>
        private void buttonFINALIZAR_Click(object sender, EventArgs e)
        {
            finalizaConversacion(CLAVE_CICLO_ESCOLAR, PERIODO, CLAVE_CARRERA, NOMBRE_USUARIO, CLAVE_UNICA);
            timerCerrando.Start();
            
        }

        private void panelConversacion_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Draws the grid pairs as bubbles, from the last row to the first, so the oldest message
        /// ends up at the top. Going backwards meets each text row (odd index) before its date row.
        /// The text row decides the side and the text, and the date row then draws the bubble.
        /// </summary>
        private void panelConversacion_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // AutoScrollPosition is zero or negative, so this shift moves the drawing up as the
            // panel scrolls. The coordinates below are then positions within the whole thread.
            g.TranslateTransform(panelConversacion.AutoScrollPosition.X, panelConversacion.AutoScrollPosition.Y);
 
            float ALTURA_ACTUAL = 10;
            float anchoAcutal = 0;

            string texto = ""; string texto_al_reves = "";
            Boolean es_de_autoridad = false;
            for (int i = dataGridViewSIAE.Rows.Count - 1; i >= 0; i--)
            {
                if (i % 2 != 0)
                {
                    // A null staff cell throws, and the catch reads that as a student message,
                    // which is how student pairs are stored.
                    try { es_de_autoridad = (dataGridViewSIAE.Rows[i].Cells["mensaje"].Value.ToString() != ""); }
                    catch { es_de_autoridad = false; }
                    texto_al_reves = (es_de_autoridad ? dataGridViewSIAE.Rows[i].Cells["mensaje"].Value.ToString() : dataGridViewSIAE.Rows[i].Cells["mensaje2"].Value.ToString());                        
                }
                else
                {
                    texto = (es_de_autoridad ? dataGridViewSIAE.Rows[i].Cells["mensaje"].Value.ToString() : dataGridViewSIAE.Rows[i].Cells["mensaje2"].Value.ToString());                        

                    // Rectángulo redondeado del mensaje..
                    SizeF SIZE_mensaje = calculaTamaRectangulo(texto_al_reves);
                    
                    // Staff bubbles end at x 668, on the right; student bubbles start at x 10, on
                    // the left.
                    anchoAcutal = (es_de_autoridad ? 668 - SIZE_mensaje.Width : 10);
                    Brush TEXT_COLOR = Brushes.Black;
                    SolidBrush BRUSH_COLOR = (es_de_autoridad ? new System.Drawing.SolidBrush(Color.FromArgb(224, 255, 196)) : new SolidBrush(Color.Snow));
                    
                    RectangleF RECT_BURBUJA = new RectangleF(anchoAcutal, ALTURA_ACTUAL, SIZE_mensaje.Width, SIZE_mensaje.Height);        
                    // Only the upper corner on the sender's side is left unrounded: the upper
                    // right for staff, the upper left for the student. rectanguloRedondeado draws
                    // that corner as a 10-pixel tab.
                    using (GraphicsPath BURBUJA = rectanguloRedondeado(RECT_BURBUJA, 7, 7, es_de_autoridad, !es_de_autoridad, true, true))
                    {
                        g.FillPath(BRUSH_COLOR, BURBUJA);
                        g.DrawPath(Pens.DarkGray, BURBUJA);
                    }

                    RectangleF MSJ_AREA = new RectangleF(anchoAcutal + 7, ALTURA_ACTUAL + 7, SIZE_mensaje.Width - 14, SIZE_mensaje.Height - 7);
                    StringFormat STR_FORMAT2 = new StringFormat(StringFormat.GenericTypographic);
                    STR_FORMAT2.Alignment = StringAlignment.Far;
                    STR_FORMAT2.LineAlignment = StringAlignment.Far;

                    // The date goes in the lower-right corner in small gray type, and the message
                    // starts at the upper left of the same area.
                    g.DrawString(texto, FUENTE_FECHA, Brushes.Gray, MSJ_AREA, STR_FORMAT2);
                    g.DrawString(texto_al_reves, FUENTE_MENSAJE, TEXT_COLOR, MSJ_AREA, STR_FORMAT);
                    BRUSH_COLOR.Dispose();
                    STR_FORMAT2.Dispose();
                    
                    ALTURA_ACTUAL += SIZE_mensaje.Height + 10;                    
                }
            }

            // Runs once after loading. The scroll height is at least the panel's 480. Scrolling to
            // the total height puts the view at the bottom, where the newest message is.
            if (CARGANDO_CONVERSAION)
            {
                int alto = (ALTURA_ACTUAL < 480 ? 480 : (int)ALTURA_ACTUAL);
               
                panelConversacion.AutoScrollMinSize = new Size(0, alto);
                panelConversacion.AutoScrollPosition = new Point(0, (int)ALTURA_ACTUAL);

                CARGANDO_CONVERSAION = false;
            }
        }
                
        /// <summary>
        /// Expects a row with "fecha" and "hora" columns, where "hora" has at least hours and
        /// minutes split by ':'. For example, day 5 of month 3 with hora "9:7" pads to "0907" and
        /// returns "5 Mar 09:07 AM..". The AM/PM marker follows the current culture.
        /// </summary>
        private string formateaFechaHora (DataRow fecha_hora)
        {
            DateTime fecha = DateTime.Parse(fecha_hora["fecha"].ToString());
            string mes = (fecha.Month == 1 ? "Ene" : (fecha.Month == 2 ? "Feb" : (fecha.Month == 3 ? "Mar" : (fecha.Month == 4 ? "Abr" : (fecha.Month == 5 ? "May" : (fecha.Month == 6 ? "Jun" : (fecha.Month == 7 ? "Jul" : (fecha.Month == 8 ? "Ago" : (fecha.Month == 9 ? "Sep" : (fecha.Month == 10 ? "Oct" : (fecha.Month == 11 ? "Nov" : "Dic")))))))))));
            string[] Hora = fecha_hora["hora"].ToString().Split(':');            
            string hora = DateTime.ParseExact(Hora[0].PadLeft(2, '0') + Hora[1].PadLeft(2, '0'), "HHmm", System.Globalization.CultureInfo.CurrentCulture).ToString("hh:mm tt");

            return fecha.Day.ToString() + " " + mes + " " + hora + "..";
        }

        private SizeF calculaTamaRectangulo(string mensaje)
        {
            SizeF SIZE_texto = new SizeF();
            using (Bitmap BMP = new Bitmap(1, 1))
            using (Graphics GG = Graphics.FromImage(BMP))
            {
                SIZE_texto = GG.MeasureString(mensaje, FUENTE_MENSAJE);
            }
            SIZE_texto.Width *= SIZE_texto.Height / 19.874996f;
            SIZE_texto.Height = 19.874996f;
            int MULTIPLO_DE_AUMENTO = (int)(SIZE_texto.Width / 530) + 1;
            SIZE_texto.Height *= MULTIPLO_DE_AUMENTO;
            SIZE_texto.Height += 13;

            // The width is clamped to between 140 and 530 after the line count is worked out, so
            // short messages still have room for the date.
            if (SIZE_texto.Width > 530)
                SIZE_texto.Width = 530;
            else if (SIZE_texto.Width < 140)
                SIZE_texto.Width = 140;

            SIZE_texto.Width += 7;

            return SIZE_texto;
        }

        /// <summary>
        /// Counts against the box's 1000-character limit, with CR and LF each counted as one
        /// character.
        /// </summary>
        private void calculaCaracteresFaltantes()
        {
            string mensaje = textBoxMensaje.Text;
            labelNCaracteresRestantes.Text = (1000 - mensaje.Length).ToString();
        }

        /// <summary>
        /// Opens the file window modally with this connection, student and career, and disposes it
        /// once it closes.
        /// </summary>
        private void linkLabelDescargar_Click(object sender, EventArgs e)
        {
            ConversacionAvisos_VerArchivos.FormVerArchivos f = new ConversacionAvisos_VerArchivos.FormVerArchivos(CADENA_CONEXION, CLAVE_UNICA, CLAVE_CARRERA);
            f.ShowDialog();
            f.Dispose();
        }
        
        private void linkLabelDescargar_Enter(object sender, EventArgs e)
        {
            labelTitulo.Focus();
        }

        /// <summary>
        /// Builds a closed path clockwise from the upper left. Each rounded corner gets an arc of
        /// radius xradius by yradius, and AddArc links it to the previous point with a straight
        /// line. An unrounded lower corner is square. An unrounded upper corner becomes a tab: the
        /// top edge goes 10 pixels past the side, then a slanted line returns to the side 10 pixels
        /// down. The caller must dispose the path.
        /// </summary>
        private GraphicsPath rectanguloRedondeado(RectangleF rect, float xradius, float yradius, Boolean round_ul, Boolean round_ur, Boolean round_lr, Boolean round_ll)
        {
            PointF point1, point2;
            GraphicsPath path = new GraphicsPath();

            // Upper left.
            if (round_ul)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Y, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 180, 90);
                point1 = new PointF(rect.X + xradius, rect.Y);
            }
            else
                point1 = new PointF(rect.X - 10, rect.Y);

            if (round_ur)
                point2 = new PointF(rect.Right - xradius, rect.Y);
            else
                point2 = new PointF(rect.Right + 10, rect.Y);

            path.AddLine(point1, point2);

            if (round_ur)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * xradius, rect.Y, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 270, 90);
                point1 = new PointF(rect.Right, rect.Y + yradius);
            }
            else
            {
                point1 = new PointF(rect.Right + 10, rect.Y);
                point2 = new PointF(rect.Right, rect.Top + 10);
                path.AddLine(point1, point2);
                point1 = new PointF(rect.Right, rect.Top + 10);
            }

            if (round_lr)
                point2 = new PointF(rect.Right, rect.Bottom - yradius);
            else
                point2 = new PointF(rect.Right, rect.Bottom);
            path.AddLine(point1, point2);

            if (round_lr)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * xradius, rect.Bottom - 2 * yradius, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 0, 90);
                point1 = new PointF(rect.Right - xradius, rect.Bottom);
            }
            else
                point1 = new PointF(rect.Right, rect.Bottom);

            if (round_ll)
                point2 = new PointF(rect.X + xradius, rect.Bottom);
            else
                point2 = new PointF(rect.X, rect.Bottom);
            path.AddLine(point1, point2);

            if (round_ll)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Bottom - 2 * yradius, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 90, 90);
                point1 = new PointF(rect.X, rect.Bottom - yradius);
            }
            else
                point1 = new PointF(rect.X, rect.Bottom);

            if (round_ul)
                point2 = new PointF(rect.X, rect.Y + yradius);
            else
                point2 = new PointF(rect.X, rect.Y + 10);

            path.AddLine(point1, point2);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Runs any statement and fills consulta with whatever rows it returns. A SELECT or a
        /// DELETE with OUTPUT fills rows, while an INSERT or an UPDATE leaves it empty. A parameter
        /// with a null value is sent as an empty string. Each parameter becomes part of this
        /// command, and one SqlParameter can belong to only one command, so every caller builds new
        /// parameters for each call.
        /// </summary>
        private void consultaDatos(ref DataTable consulta, string txt_consulta, params SqlParameter[] parametros)
        {
            using (SqlConnection cnn = new SqlConnection(CADENA_CONEXION))
            using (SqlCommand cmd = new SqlCommand(txt_consulta, cnn))
            {
                foreach (SqlParameter parametro in parametros)
                {
                    if (parametro.Value == null)
                        parametro.Value = "";
                    cmd.Parameters.Add(parametro);
                }

                // An error in Open or Fill passes up to the caller; the using blocks still close
                // the connection and the command.
                cnn.Open();

                SqlDataAdapter data = new SqlDataAdapter(cmd);
                data.Fill(consulta);
                cnn.Close();
                data.Dispose();
            }
        }
    }
}
