/*
 * Checks what FormMensajeAlumno shows on opening. That covers which messages make up the
 * conversation, how parts sent seconds apart are joined, the refusal when staff wrote moments ago,
 * the student's data and the character counter. Each test seeds rows with Ayuda.Limpia and
 * Ayuda.Mensaje, then reads the grid or labels through Ayuda.Campo.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MensajeAlumno.Tests
{
    // The conversation, the student's data and the characters left.
    public class ConversacionTests
    {
        [Fact]
        public void AbrirMuestraLaConversacion()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            DateTime t = Ayuda.AHORA.AddHours(-3);
            Ayuda.Mensaje(1, "usuario1", "A001", t, "Primera parte, ");
            Ayuda.Mensaje(2, "usuario1", "A001", t.AddSeconds(1), "segunda parte.");
            Ayuda.Mensaje(3, "A001", "LIC01", Ayuda.AHORA.AddHours(-1), "Gracias.");
            // Another student's message to the same career; it is left out of the grid.
            Ayuda.Mensaje(4, "A002", "LIC01", Ayuda.AHORA.AddHours(-2), "De otro alumno.");
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                DataGridView dgv = Ayuda.Campo<DataGridView>(f, "dataGridViewSIAE");
                // Each message takes two rows, a header and then its text, newest first. So 4 rows
                // hold the reply and the joined staff message.
                Assert.Equal(4, dgv.Rows.Count);
                Assert.Equal("Gracias.", dgv.Rows[1].Cells["mensaje2"].Value);
                // The joined message's header carries the time of its last part, t plus one
                // second.
                Assert.Equal(t.AddSeconds(1).ToString(), dgv.Rows[2].Cells["mensaje"].Value);
                Assert.Equal("Primera parte, segunda parte.", dgv.Rows[3].Cells["mensaje"].Value);
                // Waits until the form is no longer TopMost and the conversation panel's minimum
                // scroll height reaches 480.
                Ayuda.Espera(() => !f.TopMost && Ayuda.Campo<Panel>(f, "panelConversacion").AutoScrollMinSize.Height >= 480);
            }
        }

        [Theory]
        [InlineData(5, "2026-2027", "S1")]
        [InlineData(11, "2026-2027", "S2")]
        [InlineData(4, "2025-2026", "S2")]
        public void ElMesDaElCicloYElPeriodo(int mes, string ciclo, string periodo)
        {
            DateTime ahora = new DateTime(2026, mes, 15, 12, 0, 0);
            Ayuda.Limpia(ahora);
            Ayuda.Mensaje(1, "A001", "LIC01", ahora.AddHours(-1), "Del periodo.", 0, periodo, ciclo);
            // Same cycle but the other period.
            Ayuda.Mensaje(2, "A001", "LIC01", ahora.AddHours(-2), "De otro periodo.", 0, periodo == "S1" ? "S2" : "S1", ciclo);
            // Same period but an older cycle.
            Ayuda.Mensaje(3, "A001", "LIC01", ahora.AddHours(-3), "De otro ciclo.", 0, periodo, "2024-2025");
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                DataGridView dgv = Ayuda.Campo<DataGridView>(f, "dataGridViewSIAE");
                // Only the message matching both the period and the cycle is listed: one message,
                // two rows.
                Assert.Equal(2, dgv.Rows.Count);
                Assert.Equal("Del periodo.", dgv.Rows[1].Cells["mensaje2"].Value);
            }
        }

        [Fact]
        public void LasPartesDeDiezSegundosSeUnenConElCargo()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            DateTime t = Ayuda.AHORA.AddHours(-1);
            // Twenty seconds before the parts, outside the ten-second window, so it stays a
            // separate message.
            Ayuda.Mensaje(1, "usuario1", "A001", t.AddSeconds(-20), "Anterior.");
            Ayuda.Mensaje(2, "usuario1", "A001", t, "uno ");
            Ayuda.Mensaje(3, "usuario1", "A001", t.AddSeconds(1), "dos ");
            Ayuda.Mensaje(4, "usuario1", "A001", t.AddSeconds(2), "tres");
            // Opened as usuario2, who did not write the parts, so the header also shows the role
            // given to Abre. In AbrirMuestraLaConversacion, opened as the author, the header shows
            // the time alone.
            using (FormMensajeAlumno f = Ayuda.Abre("usuario2"))
            {
                DataGridView dgv = Ayuda.Campo<DataGridView>(f, "dataGridViewSIAE");
                Assert.Equal(4, dgv.Rows.Count);
                Assert.Equal(t.AddSeconds(2) + "   (Coordinación de la Licenciatura)", dgv.Rows[0].Cells["mensaje"].Value);
                Assert.Equal("uno dos tres", dgv.Rows[1].Cells["mensaje"].Value);
                Assert.Equal("Anterior.", dgv.Rows[3].Cells["mensaje"].Value);
            }
        }

        [Fact]
        public void UnMensajeRecienteDelPersonalPideEsperar()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            // A staff message only five seconds old: the form warns with code E3 and closes
            // itself.
            Ayuda.Mensaje(1, "usuario1", "A001", Ayuda.AHORA.AddSeconds(-5), "Recién enviado.");
            // Armed before Abre because the box appears while the form loads. There is no using
            // block since the form ends up disposed.
            Func<string> aviso = Ayuda.CierraAviso();
            FormMensajeAlumno f = Ayuda.Abre();
            Assert.Contains("Código de excepción: E3", aviso());
            Assert.True(f.IsDisposed);
        }

        [Fact]
        public void MuestraLosDatosDelAlumno()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                Assert.Equal("SI", Ayuda.Campo<Label>(f, "labelActualizoFoto").Text);
                Assert.Equal("NO", Ayuda.Campo<Label>(f, "labelActualizoCorreos").Text);
            }
        }

        [Fact]
        public void CuentaLosCaracteresRestantes()
        {
            Ayuda.Limpia(Ayuda.AHORA);
            using (FormMensajeAlumno f = Ayuda.Abre())
            {
                Ayuda.Campo<TextBox>(f, "textBoxMensaje").Text = "Hola";
                // 1000 characters allowed minus the 4 in "Hola".
                Assert.Equal("996", Ayuda.Campo<Label>(f, "labelNCaracteresRestantes").Text);
            }
        }
    }
}
