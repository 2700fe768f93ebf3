/*
 * Lists the files a student sent to one career and saves them into a folder the user picks. The
 * constructor stores the connection string, the student key and the career key. Load fills the
 * grid, and the download button writes each matching row's bytes to disk. It then stamps a
 * revision date on the rows that had none and reloads the grid so the new dates show. Every query
 * goes through consultaDatos, which binds @clave_unica and @clave_carrera and no other parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace ConversacionAvisos_VerArchivos
{
    public partial class FormVerArchivos : Form
    {
        /// <summary>
        /// Set once by the constructor and read by consultaDatos for every query. Load runs after
        /// construction, so these values are in place before the first query.
        /// </summary>
        string CADENA_CONEXION = "";
        string CLAVE_UNICA = "";
        string CLAVE_CARRERA = "";

        public FormVerArchivos(string cadena_conexion, string clave_unica, string clave_carrera)
        {
            CADENA_CONEXION = cadena_conexion;
            CLAVE_UNICA = clave_unica;
            CLAVE_CARRERA = clave_carrera;

            InitializeComponent();
        }

        private void FormVerArchivos_Load(object sender, EventArgs e)
        {
            cargaArchivos();
        }

        // Los archivos que el ALUMNO envió a la carrera, del más reciente al más antiguo.
        private void cargaArchivos()
        {
            string consulta = " SELECT  nombre_archivo AS Archivo, fecha_envio AS Enviado, fecha_revision AS Revisado " +
                              " FROM    dbo.ConversacionAvisos_Archivos " +
                              " WHERE  (clave_unica = @clave_unica) AND(destino = @clave_carrera) " +
                              " ORDER BY fecha_envio DESC ";
            // The aliases become the grid's column headers. Revisado stays empty for files that
            // were never downloaded.
            dataGridViewArchivos.DataSource = consultaDatos(consulta);
        }

        private void buttonDescargar_Click(object sender, EventArgs e)
        {
            // Cancelling the folder dialog writes nothing and leaves every revision date as it
            // was.
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                return;

            string consulta = " SELECT  nombre_archivo, archivo " +
                              " FROM    dbo.ConversacionAvisos_Archivos " +
                              " WHERE  (clave_unica = @clave_unica) AND(destino = @clave_carrera) ";
            DataTable archivos = consultaDatos(consulta);
            // File.WriteAllBytes replaces any file with the same name already in the chosen
            // folder.
            for (int i = 0; i < archivos.Rows.Count; i++)
                File.WriteAllBytes(Path.Combine(folderBrowserDialog1.SelectedPath, archivos.Rows[i]["nombre_archivo"].ToString()), (byte[])archivos.Rows[i]["archivo"]);

            // La fecha de revisión inicia la semana tras la cual se eliminan los archivos al cargar la conversación.
            string revisa = " UPDATE  dbo.ConversacionAvisos_Archivos " +
                            " SET     fecha_revision = GETDATE() " +
                            " WHERE  (clave_unica = @clave_unica) AND(destino = @clave_carrera) AND(fecha_revision IS NULL) ";
            // An UPDATE returns no result set, so Fill just runs it and the table it returns is
            // empty. Rows revised earlier keep their first date because of the IS NULL filter.
            consultaDatos(revisa);
            // Reloading shows the revision dates just written.
            cargaArchivos();
        }

        private DataTable consultaDatos(string txt_consulta)
        {
            DataTable consulta = new DataTable();
            using (SqlConnection cnn = new SqlConnection(CADENA_CONEXION))
            using (SqlDataAdapter data = new SqlDataAdapter(txt_consulta, cnn))
            {
                // Both parameters are added whatever the query text is, so every query here
                // filters with exactly these two names.
                data.SelectCommand.Parameters.AddWithValue("@clave_unica", CLAVE_UNICA);
                data.SelectCommand.Parameters.AddWithValue("@clave_carrera", CLAVE_CARRERA);
                data.Fill(consulta);
            }
            return consulta;
        }
    }
}
