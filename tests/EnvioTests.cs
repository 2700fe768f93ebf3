/*
 * Drives the send and finish buttons of FormMensajeAlumno and checks what lands in
 * ConversacionAvisos and in the mailbox. Envia types the text and clicks ENVIAR. A completed send
 * or finish closes the form, so tests wait for disposal before reading rows or mail. One test runs
 * inside a second AppDomain whose config points mail at an unreachable port.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MensajeAlumno.Tests
{
    // Send a message, or end the conversation without sending.
    public class EnvioTests
    {
        static FormMensajeAlumno Envia(FormMensajeAlumno f, string texto)
        {
            // Returns the form so a test can open it and send in one expression.
            Ayuda.Campo<TextBox>(f, "textBoxMensaje").Text = texto;
            Ayuda.Clic(Ayuda.Campo<Button>(f, "buttonENVIAR"));
            return f;
        }

        [Fact]
        public void EnviarGuardaElMensajeYLoEnviaPorCorreo()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "¿Cuándo es la entrega?");
            string adjunto = Path.Combine(Path.GetTempPath(), "horario.txt");
            File.WriteAllText(adjunto, "Horario de entrega");
            FormMensajeAlumno f = Ayuda.Abre();
            Ayuda.EligeArchivo(f, adjunto);
            // The CRLF inside the text checks how a line break is stored and how it is rendered in
            // the mail.
            Envia(f, "El viernes\r\na las 10:00.");
            Ayuda.Espera(() => f.IsDisposed);

            // The stored text keeps its CRLF, and both the student's question and the reply are
            // marked finished.
            Assert.Equal("1:A001:LIC01:¿Cuándo es la entrega?:True,2:usuario1:A001:El viernes\r\na las 10:00.:True",
                         Ayuda.Filas("SELECT id_mensaje, id_origen, id_destino, txt_mensaje, conversacion_finalizada FROM ConversacionAvisos ORDER BY id_mensaje"));
            string correo = Ayuda.Correo();
            // The personal address comes first, then the student's one.
            Assert.Contains("X-RcptTo: ana@correo.example, a001@alumnos.example", correo);
            Assert.Contains("Subject: JALVIVIO Facultad de Economía\n", correo);
            Assert.Contains("Para:&nbsp;García López Ana", correo);
            // The line break becomes '&nbsp;<br />', and the student's earlier question follows
            // the reply, left aligned.
            Assert.Contains("El viernes&nbsp;<br />a las 10:00.</p><p style=\"text-align:left\">¿Cuándo es la entrega?", correo);
            Assert.Contains("filename=horario.txt\n\nHorario de entrega", correo);
        }

        [Fact]
        public void SinTextoPideEscribirElMensaje()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                Func<string> aviso = Ayuda.CierraAviso();
                // Spaces and a line break alone count as no text.
                Envia(f, " \r\n ");
                // The box may appear after the click returns, so the test waits for its text.
                Ayuda.Espera(() => aviso() != null);
                Assert.Equal("Falta escribir el mensaje.", aviso());
                Assert.False(f.IsDisposed);
                Assert.Equal("", Ayuda.Filas("SELECT id_mensaje FROM ConversacionAvisos"));
            }
        }

        [Fact]
        public void UnMensajeLargoSeGuardaEnPartesTalComoSeEscribio()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            Ayuda.Mensaje(5, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "Pregunta.");
            // 2018 characters with tildes inside, more than two 1000-character parts, so three
            // rows; the tildes must come back unchanged.
            string texto = "~" + new string('a', 998) + "~~" + new string('b', 1000) + "Nos vemos ~10:00~";
            // Both addresses are empty, so no mail is expected.
            FormMensajeAlumno f = Envia(Ayuda.Abre("usuario1", "", ""), texto);
            Ayuda.Espera(() => f.IsDisposed);

            DataTable partes = Ayuda.Sql("SELECT id_mensaje, fecha_hora, txt_mensaje FROM ConversacionAvisos WHERE id_origen = @p0 ORDER BY fecha_hora", "usuario1");
            Assert.Equal(3, partes.Rows.Count);
            Assert.Equal(texto, string.Concat(partes.Rows[0][2], partes.Rows[1][2], partes.Rows[2][2]));
            // New ids continue after the highest existing one, 5.
            Assert.Equal("6,7,8", string.Join(",", partes.Rows[0][0], partes.Rows[1][0], partes.Rows[2][0]));
            // Parts are one second apart, inside the window the conversation view uses to join
            // parts back into one message.
            Assert.Equal(TimeSpan.FromSeconds(1), (DateTime)partes.Rows[1][1] - (DateTime)partes.Rows[0][1]);
            Assert.Equal(TimeSpan.FromSeconds(1), (DateTime)partes.Rows[2][1] - (DateTime)partes.Rows[1][1]);
            Assert.Empty(Ayuda.Correos());
            // The student's question and all three parts are marked finished.
            Assert.Equal("True,True,True,True", Ayuda.Filas("SELECT conversacion_finalizada FROM ConversacionAvisos"));
        }

        [Fact]
        public void UnCorreoVacioUsaElOtro()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            FormMensajeAlumno f = Envia(Ayuda.Abre("usuario1", "", "ana@correo.example"), "Aviso.");
            Ayuda.Espera(() => f.IsDisposed);
            // The trailing newline shows the personal address is the only recipient.
            Assert.Contains("X-RcptTo: ana@correo.example\n", Ayuda.Correo());
        }

        [Fact]
        public void SiNoSeLlegaAlServidorDeCorreoAvisaYFinaliza()
        {
            // SmtpClient reads the host's config once, so this send runs in a domain whose config names a closed port.
            Ayuda.Limpia(Ayuda.AHORA);
            AppDomainSetup ajustes = AppDomain.CurrentDomain.SetupInformation;
            // Kept because the next line replaces the path whose text is copied.
            string config = ajustes.ConfigurationFile;
            ajustes.ConfigurationFile = Path.Combine(Path.GetTempPath(), "sin_correo.config");
            // Only the port differs, so the connection string stays the same and the rows land in
            // the same database.
            File.WriteAllText(ajustes.ConfigurationFile, File.ReadAllText(config).Replace("port=\"2526\"", "port=\"1\""));
            AppDomain dominio = AppDomain.CreateDomain("sin_correo", null, ajustes);
            try
            {
                // DoCallBack runs EnviaSinServidor inside the new domain. The warning text comes
                // back as a string through the domain's data slot.
                dominio.DoCallBack(EnviaSinServidor);
                Assert.Equal("No se ha podido enviar el correo al Alumno.", dominio.GetData("aviso"));
            }
            finally
            {
                // Unloaded in finally, so a failed assertion still frees the domain.
                AppDomain.Unload(dominio);
            }
            // Even when the mail fails, the conversation ends up marked finished.
            Assert.Equal("True", Ayuda.Filas("SELECT conversacion_finalizada FROM ConversacionAvisos"));
        }

        /// <summary>
        /// Static, so the callback carries no test instance into the other domain. Ayuda's static
        /// fields start afresh there from the new config.
        /// </summary>
        static void EnviaSinServidor()
        {
            Func<string> aviso = Ayuda.CierraAviso();
            FormMensajeAlumno f = Envia(Ayuda.Abre(), "Aviso.");
            Ayuda.Espera(() => f.IsDisposed);
            AppDomain.CurrentDomain.SetData("aviso", aviso());
        }

        [Fact]
        public void ElCorreoLlevaLaConversacionHastaUnSaltoDeSieteDias()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            // Four older messages, alternating student and staff, from twenty-one to ten days
            // back.
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddDays(-21), "S2.");
            Ayuda.Mensaje(2, "usuario1", "A001", Ayuda.AHORA.AddDays(-20), "A2.");
            Ayuda.Mensaje(3, "A001", "LIC01", Ayuda.AHORA.AddDays(-11), "S1.");
            Ayuda.Mensaje(4, "usuario1", "A001", Ayuda.AHORA.AddDays(-10), "A1.");
            FormMensajeAlumno f = Envia(Ayuda.Abre(), "Nuevo.");
            Ayuda.Espera(() => f.IsDisposed);
            string correo = Ayuda.Correo();
            // The mail quotes the conversation newest first, each message under a centered date
            // header, staff on the right and the student on the left. The oldest message, S2., is
            // left out.
            Assert.Contains("Nuevo.</p><p style=\"text-align:center\"><b>5/6/2026</b></p><p style=\"text-align:right\">A1.</p>" +
                            "<p style=\"text-align:center\"><b>4/6/2026</b></p><p style=\"text-align:left\">S1.</p>" +
                            "<p style=\"text-align:center\"><b>26/5/2026</b></p><p style=\"text-align:right\">A2.</p>\n", correo);
        }

        [Fact]
        public void TerminarSinEnviarFinalizaYCierra()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            Ayuda.Mensaje(1, "A001", "LIC01", Ayuda.AHORA.AddHours(-2), "Pregunta.");
            Ayuda.Mensaje(2, "usuario1", "A001", Ayuda.AHORA.AddHours(-1), "Respuesta.");
            Ayuda.Mensaje(3, "A002", "LIC01", Ayuda.AHORA.AddHours(-1), "Otro alumno.");
            // Seven months back and in period S2, so outside the current conversation.
            Ayuda.Mensaje(4, "A001", "LIC01", Ayuda.AHORA.AddMonths(-7), "Otro periodo.", 0, "S2");
            FormMensajeAlumno f = Ayuda.Abre();
            Ayuda.Clic(Ayuda.Campo<Button>(f, "buttonFINALIZAR"));
            Ayuda.Espera(() => f.IsDisposed);
            // Only the opened student's messages in the current period are marked finished, and
            // finishing without text sends no mail.
            Assert.Equal("1:True,2:True,3:False,4:False", Ayuda.Filas("SELECT id_mensaje, conversacion_finalizada FROM ConversacionAvisos ORDER BY id_mensaje"));
            Assert.Empty(Ayuda.Correos());
        }
    }
}
