/*
 * Exercises the files a student sends. It covers the purge and the download button when
 * FormMensajeAlumno opens, the FormVerArchivos window reached from that button, and the size limit
 * on the attachment a staff user picks. Each test resets the database and the server clock with
 * Ayuda.Limpia, seeds rows, and drives the forms through Ayuda. Modal windows are answered by
 * timers that are set up before the click that opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ConversacionAvisos_VerArchivos;
using Xunit;

namespace MensajeAlumno.Tests
{
    // The files on load, the student's files, and the attachment.
    public class ArchivosTests
    {
        /// <summary>
        /// Four bytes including 0 and 255, so a download that dropped or altered bytes would not
        /// match.
        /// </summary>
        static readonly byte[] DATOS = { 0, 1, 2, 255 };

        [Fact]
        public void AlCargarSePurganLosVencidosYSeCuentanLosQueQuedan()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            // Rows for three students in one career. After the load, files reviewed seven or more
            // days ago are gone, and so are unreviewed files sent fourteen or more days ago. This
            // holds for every student, not only A001, who is the one opened.
            Ayuda.Archivo("A001", "LIC01", "revisado_7.txt", DATOS, Ayuda.AHORA.AddDays(-20), Ayuda.AHORA.AddDays(-7));
            // revisado_6 was also sent twenty days ago yet stays, so a reviewed file is judged
            // only by the age of its revision.
            Ayuda.Archivo("A001", "LIC01", "revisado_6.txt", DATOS, Ayuda.AHORA.AddDays(-20), Ayuda.AHORA.AddDays(-6));
            Ayuda.Archivo("A001", "LIC01", "enviado_14.txt", DATOS, Ayuda.AHORA.AddDays(-14));
            Ayuda.Archivo("A001", "LIC01", "enviado_13.txt", DATOS, Ayuda.AHORA.AddDays(-13));
            Ayuda.Archivo("A002", "LIC01", "enviado_30.txt", DATOS, Ayuda.AHORA.AddDays(-30));
            Ayuda.Archivo("A003", "LIC01", "enviado_31.txt", DATOS, Ayuda.AHORA.AddDays(-31));
            Ayuda.Archivo("A003", "LIC01", "enviado_1.txt", DATOS, Ayuda.AHORA.AddDays(-1));
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "Le envié archivos.", 1);
            Ayuda.Mensaje(2, "A002", "LIC01", Ayuda.AHORA.AddHours(-1), "Le envié archivos.", 1);
            Ayuda.Mensaje(3, "A003", "LIC01", Ayuda.AHORA.AddHours(-1), "Le envié archivos.", 1);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                Button boton = Ayuda.Campo<Button>(f, "linkLabelDescargar");
                Assert.True(boton.Visible);
                // Only A001's remaining files count: enviado_13 and revisado_6 make 2, while
                // enviado_1 belongs to A003.
                Assert.Equal("El alumno le ha enviado 2 archivos", boton.Text);
            }
            Assert.Equal("enviado_1.txt,enviado_13.txt,revisado_6.txt", Ayuda.Filas("SELECT nombre_archivo FROM ConversacionAvisos_Archivos ORDER BY nombre_archivo"));
            // A002 lost its only file, so the con_archivos flag on its message drops to 0. A001
            // and A003 still have files and keep 1.
            Assert.Equal("A001:1,A002:0,A003:1", Ayuda.Filas("SELECT id_origen, CAST(con_archivos AS int) FROM ConversacionAvisos ORDER BY id_origen"));
        }

        [Theory]
        [InlineData(1, true, "El alumno le ha enviado un archivo")]
        [InlineData(0, false, "")]
        public void ElBotonDependeDeLosMensajesConArchivos(int con_archivos, bool visible, string texto)
        {
            Ayuda.Limpia(Ayuda.AHORA);
            Ayuda.Archivo("A001", "LIC01", "uno.txt", DATOS, Ayuda.AHORA.AddDays(-1));
            // The button follows the message's con_archivos flag, not the file rows: with the flag
            // at 0 it stays hidden and blank even though uno.txt exists.
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "Mensaje.", con_archivos);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                Button boton = Ayuda.Campo<Button>(f, "linkLabelDescargar");
                Assert.Equal(visible, boton.Visible);
                Assert.Equal(texto, boton.Text);
            }
        }

        // Opens the student's files with the button, saves them into carpeta; gives the rows listed.
        static int DescargaArchivos(string carpeta)
        {
            // Stays -1 if the viewer never opens, which fails the caller's row-count assertion.
            int filas = -1;
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                // Set before the click so the tick can answer the viewer while it is open, even if
                // the click does not return until the viewer closes.
                Ayuda.AlAbrirse(() => Application.OpenForms.OfType<FormVerArchivos>().FirstOrDefault(), v =>
                {
                    // Read before downloading, so this is the count cargaArchivos listed on Load.
                    // With AllowUserToAddRows off, there is no empty new row to subtract.
                    filas = Ayuda.Campo<DataGridView>(v, "dataGridViewArchivos").Rows.Count;
                    FolderBrowserDialog dialogo = Ayuda.Campo<FolderBrowserDialog>(v, "folderBrowserDialog1");
                    dialogo.SelectedPath = carpeta;
                    // The folder dialog is modal too, so its OK answer is armed before
                    // buttonDescargar is clicked. The folder was placed in SelectedPath just
                    // above.
                    Ayuda.AlAbrirse(() => Ayuda.Campo<Form>(dialogo, "form"), d => Ayuda.Campo<Button>(dialogo, "okButton").PerformClick());
                    Ayuda.Clic(Ayuda.Campo<Button>(v, "buttonDescargar"));
                    // Closes the viewer once the download and the reload have run.
                    v.Close();
                });
                Ayuda.Clic(Ayuda.Campo<Button>(f, "linkLabelDescargar"));
            }
            return filas;
        }

        static string Carpeta()
        {
            // A fresh folder per call, named by a new Guid, so files from other runs never show up
            // in Directory.GetFiles.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        [Fact]
        public void VerArchivosLosGuardaYRegistraSuRevision()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            byte[] constancia = Encoding.UTF8.GetBytes("Constancia de estudios");
            Ayuda.Archivo("A001", "LIC01", "datos.bin", DATOS, Ayuda.AHORA.AddDays(-1));
            Ayuda.Archivo("A001", "LIC01", "constancia.txt", constancia, Ayuda.AHORA.AddDays(-1));
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "Le envío dos archivos.", 1);
            string carpeta = Carpeta();
            // 2 is the number of grid rows for A001 in LIC01.
            Assert.Equal(2, DescargaArchivos(carpeta));
            Assert.Equal(DATOS, File.ReadAllBytes(Path.Combine(carpeta, "datos.bin")));
            Assert.Equal(constancia, File.ReadAllBytes(Path.Combine(carpeta, "constancia.txt")));
            // Limpia set the server clock to AHORA, so GETDATE() in the revision UPDATE gives both
            // rows a value at or after AHORA.
            Assert.Equal(2, Ayuda.Sql("SELECT nombre_archivo FROM ConversacionAvisos_Archivos WHERE fecha_revision >= @p0", Ayuda.AHORA).Rows.Count);
        }

        [Fact]
        public void VerArchivosSoloDelAlumnoYLaCarreraSinCambiarUnaRevisionHecha()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            DateTime revision = Ayuda.AHORA.AddDays(-2);
            Ayuda.Archivo("A001", "LIC01", "propio.txt", DATOS, Ayuda.AHORA.AddDays(-3), revision);
            // One file from another student and one for another career: neither may be listed,
            // saved or stamped.
            Ayuda.Archivo("A002", "LIC01", "otro_alumno.txt", DATOS, Ayuda.AHORA.AddDays(-1));
            Ayuda.Archivo("A001", "LIC02", "otra_carrera.txt", DATOS, Ayuda.AHORA.AddDays(-1));
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "Le envío un archivo.", 1);
            string carpeta = Carpeta();
            Assert.Equal(1, DescargaArchivos(carpeta));
            Assert.Equal(new[] { "propio.txt" }, Directory.GetFiles(carpeta).Select(Path.GetFileName));
            // Filas renders a null revision as nothing after the colon. propio.txt keeps its
            // earlier revision because the UPDATE only fills nulls. Both sides turn the DateTime
            // into text the same way, so the culture does not matter.
            Assert.Equal("otra_carrera.txt:,otro_alumno.txt:,propio.txt:" + revision,
                         Ayuda.Filas("SELECT nombre_archivo, fecha_revision FROM ConversacionAvisos_Archivos ORDER BY nombre_archivo"));
        }

        static string Archivo(int bytes)
        {
            string ruta = Path.Combine(Carpeta(), "adjunto.pdf");
            // A zero-filled file of exactly the given size; only its length matters to the limit.
            File.WriteAllBytes(ruta, new byte[bytes]);
            return ruta;
        }

        [Fact]
        public void AdjuntaYQuitaUnArchivoDeHasta2100000Bytes()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            // 2100000 bytes, the largest size the form accepts.
            string ruta = Archivo(2100000);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                Panel panel = Ayuda.Campo<Panel>(f, "panelArchivoAdjunto");
                TextBox texto = Ayuda.Campo<TextBox>(f, "textBoxArchivoAdjunto");
                Ayuda.EligeArchivo(f, ruta);
                Assert.True(panel.Visible);
                Assert.Equal(ruta, texto.Text);
                // Clicking the picture box removes the attachment, which hides the panel and
                // empties the path.
                Ayuda.Clic(Ayuda.Campo<PictureBox>(f, "pictureBoxArchivoAdjunto"));
                Assert.False(panel.Visible);
                Assert.Equal("", texto.Text);
            }
        }

        [Fact]
        public void UnArchivoMayorSeRechaza()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            // One byte over the largest accepted size.
            string ruta = Archivo(2100001);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                // Armed before the choice because the warning box is modal.
                Func<string> aviso = Ayuda.CierraAviso();
                Ayuda.EligeArchivo(f, ruta);
                Assert.Equal("El archivo es demasiado grande, debe ser de 2 MB como máximo.", aviso());
                Assert.False(Ayuda.Campo<Panel>(f, "panelArchivoAdjunto").Visible);
            }
        }
    }
}
