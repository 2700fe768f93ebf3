/*
 * Helpers the test classes share to seed and read the database, open FormMensajeAlumno as a host
 * would, and answer its modal windows. Tests call Limpia first, insert rows with Mensaje and
 * Archivo, open the form with Abre, and act on private controls found by Campo. Modal windows are
 * answered by timers from AlAbrirse. Each timer must be set up before the action that opens its
 * window, because ticks only run while a message loop pumps, either the modal loop itself or
 * Espera's DoEvents.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MensajeAlumno.Tests
{
    // What the tests share: the data in the SQL Server stand-in, the form as a host opens it, and the
    // modal windows that a user answers.
    static class Ayuda
    {
        /// <summary>
        /// Abre passes this same string to the form, so the tests and the form read and write one
        /// database.
        /// </summary>
        public static readonly string CADENA = ConfigurationManager.ConnectionStrings["MensajeAlumno"].ConnectionString;
        public static readonly DateTime AHORA = new DateTime(2026, 6, 15, 12, 0, 0);
        /// <summary>
        /// Default cycle and period for seeded messages. The conversation tests show messages with
        /// these defaults in the form opened at AHORA.
        /// </summary>
        public const string CICLO = "2026-2027", PERIODO = "S1";

        // Empties the conversations, the files and the mailbox, and sets the stand-in's clock to ahora.
        public static void Limpia(DateTime ahora)
        {
            // Writes the offset in seconds from now to ahora, using the invariant culture so the
            // decimal separator is a point; a target ten days ahead gives about 864000. The path
            // comes from TDS_RELOJ, and the tests then rely on GETDATE() reading as ahora.
            File.WriteAllText(Environment.GetEnvironmentVariable("TDS_RELOJ"), (ahora - DateTime.Now).TotalSeconds.ToString(CultureInfo.InvariantCulture));
            // Fill also runs DELETE and INSERT commands; these return no result set and leave the
            // table empty.
            Sql("DELETE FROM ConversacionAvisos; DELETE FROM ConversacionAvisos_Archivos");
            foreach (string correo in Correos())
                File.Delete(correo);
        }

        public static DataTable Sql(string consulta, params object[] valores)
        {
            DataTable tabla = new DataTable();
            using (SqlConnection cnn = new SqlConnection(CADENA))
            using (SqlDataAdapter data = new SqlDataAdapter(consulta, cnn))
            {
                for (int i = 0; i < valores.Length; i++)
                    data.SelectCommand.Parameters.AddWithValue("@p" + i, valores[i] ?? DBNull.Value);
                data.Fill(tabla);
            }
            return tabla;
        }

        public static string Filas(string consulta)
        {
            // Columns are joined by ':' and rows by ','. DBNull prints as empty, so a row whose
            // last column is null ends in ':', and an empty result gives an empty string.
            return string.Join(",", Sql(consulta).Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray)));
        }

        public static void Mensaje(int id, string origen, string destino, DateTime fecha, string texto, int con_archivos = 0, string periodo = PERIODO, string ciclo = CICLO)
        {
            // Career LIC01, type '01' and an unfinished conversation are fixed; only the values
            // passed in vary.
            Sql("INSERT INTO ConversacionAvisos (id_mensaje, clave_ciclo_escolar, periodo, clave_carrera, tipo_mensaje, id_origen, id_destino, fecha_hora, txt_mensaje, conversacion_finalizada, con_archivos) " +
                "VALUES (@p0, @p1, @p2, 'LIC01', '01', @p3, @p4, @p5, @p6, 0, @p7)", id, ciclo, periodo, origen, destino, fecha, texto, con_archivos);
        }

        public static void Archivo(string clave_unica, string destino, string nombre, byte[] contenido, DateTime envio, DateTime? revision = null)
        {
            // A null revision is stored as NULL through Sql's DBNull mapping.
            Sql("INSERT INTO ConversacionAvisos_Archivos (clave_unica, destino, nombre_archivo, archivo, fecha_envio, fecha_revision) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                clave_unica, destino, nombre, contenido, envio, revision);
        }

        public static FormMensajeAlumno Abre(string usuario = "usuario1", string correo_alumno = "a001@alumnos.example", string correo_personal = "ana@correo.example")
        {
            // Student A001 in career LIC01, with the role text that later shows up in message
            // headers.
            FormMensajeAlumno f = new FormMensajeAlumno(CADENA, usuario, "Coordinación de la Licenciatura", "LIC01", "A001", correo_alumno, correo_personal, "019", "Facultad de Economía-Universidad");
            // Show rather than ShowDialog, so the test keeps running and pumps the events itself.
            f.Show();
            // The form is ready once labelCargando is hidden and labelActualizoFoto has left its
            // '--' placeholder, or once the form has closed itself while opening.
            Espera(() => f.IsDisposed || (!Campo<Label>(f, "labelCargando").Visible && Campo<Label>(f, "labelActualizoFoto").Text != "--"));
            return f;
        }

        public static void Espera(Func<bool> listo)
        {
            DateTime limite = DateTime.Now.AddSeconds(30);
            // Polls every 10 ms, pumping messages with DoEvents so timers and form events run on
            // this thread. Throws TimeoutException after 30 seconds.
            while (!listo())
            {
                if (DateTime.Now > limite)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Campo<T>(object objeto, string nombre)
        {
            // Walks up the base types because GetField with NonPublic finds a private field only
            // on the type that declares it. A wrong T fails at the cast.
            for (Type t = objeto.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo campo = t.GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance);
                if (campo != null)
                    return (T)campo.GetValue(objeto);
            }
            throw new MissingFieldException(nombre);
        }

        // A click as the control's own Click event gets it.
        public static void Clic(Control control)
        {
            // Calls the protected OnClick so the Click handlers run. This works for any Control,
            // including a PictureBox.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // When the window that ventana gives shows, accion answers it as a user would.
        public static void AlAbrirse(Func<Form> ventana, Action<Form> accion)
        {
            System.Windows.Forms.Timer reloj = new System.Windows.Forms.Timer { Interval = 50 };
            reloj.Tick += (s, e) =>
            {
                Form v = ventana();
                if (v != null && v.Visible)
                {
                    // The timer is stopped before accion runs, so the action happens once even if
                    // it opens another modal loop that keeps pumping ticks.
                    reloj.Stop();
                    accion(v);
                }
            };
            reloj.Start();
        }

        // Closes the next MessageBox; the function gives its text.
        public static Func<string> CierraAviso()
        {
            string texto = null;
            // The box is found by its type name because that form type is not public; its text
            // comes from the private msgbox_text field.
            AlAbrirse(() => Application.OpenForms.Cast<Form>().FirstOrDefault(v => v.GetType().Name == "MessageBoxForm"),
                      v => { texto = Campo<string>(v, "msgbox_text"); v.Close(); });
            // Returns null until the box has been seen, so callers can wait for it with Espera.
            return () => texto;
        }

        // ARCHIVO ADJUNTO, then the file typed into the open dialog and its Open button.
        public static void EligeArchivo(FormMensajeAlumno f, string ruta)
        {
            OpenFileDialog dialogo = Campo<OpenFileDialog>(f, "openFileDialogEnviar");
            AlAbrirse(() => Campo<Form>(dialogo, "form"), v =>
            {
                // Types the path into the dialog's file name box and presses Open. The timer is
                // set before buttonArchivoAdjunto is clicked because the dialog is modal.
                Campo<ComboBox>(dialogo, "fileNameComboBox").Text = ruta;
                Campo<Button>(dialogo, "openSaveButton").PerformClick();
            });
            Clic(Campo<Button>(f, "buttonArchivoAdjunto"));
        }

        public static string[] Correos()
        {
            string nuevos = Path.Combine(Environment.GetEnvironmentVariable("CORREO_DIR"), "new");
            // The new subfolder under CORREO_DIR; when it does not exist yet, no mail has arrived
            // and the list is empty.
            return Directory.Exists(nuevos) ? Directory.GetFiles(nuevos) : new string[0];
        }

        // The one mail in the mailbox, with its encoded words and base64 parts decoded.
        public static string Correo()
        {
            // Single throws unless exactly one mail is there.
            string correo = File.ReadAllText(Correos().Single());
            // Each Q-encoded word becomes percent escapes and is unescaped as UTF-8; for example,
            // =C3=B3 becomes %C3%B3 and then ó.
            correo = Regex.Replace(correo, @"=\?utf-8\?Q\?(.*?)\?=", m => Uri.UnescapeDataString(m.Groups[1].Value.Replace('=', '%')));
            // After a base64 line and the part's header lines, the blank line is kept and the
            // encoded block is replaced by its UTF-8 text. Lines must end in a bare newline for
            // the pattern to match.
            return Regex.Replace(correo, @"(base64\n(?:[\w-]+:.*\n)*\n)([A-Za-z0-9+/=\n]+)", m => m.Groups[1].Value + Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[2].Value)));
        }
    }
}
