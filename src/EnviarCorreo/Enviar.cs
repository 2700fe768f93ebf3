using System;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;

namespace EnviarCorreo
{
    public class Enviar
    {
        string NOMBRE_FACULTAD = "";

        public Enviar(string id_dependencia, string nombre_facultad)
        {
            NOMBRE_FACULTAD = nombre_facultad;
        }

        /// <summary>
        /// Envía el HTML a los dos correos del alumno (una sola vez si son iguales) con el archivo ruta + archivo
        /// adjunto cuando archivo no está vacío. El servidor y el remitente se leen de system.net/mailSettings
        /// del programa anfitrión; el nombre de la facultad es el nombre del remitente.
        /// </summary>
        /// <param name="opcion">FormMensajeAlumno pasa false: un envío fallido lanza la excepción al llamador.</param>
        public void Enviar_Correo(string correo1, string correo2, string asunto, string html, string ruta, string archivo, bool opcion)
        {
            SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            using (MailMessage mensaje = new MailMessage())
            using (SmtpClient cliente = new SmtpClient())
            {
                mensaje.From = new MailAddress(smtp.From, NOMBRE_FACULTAD);
                mensaje.To.Add(correo1);
                if (!correo2.Equals(correo1, StringComparison.OrdinalIgnoreCase))
                    mensaje.To.Add(correo2);
                mensaje.Subject = asunto;
                mensaje.SubjectEncoding = Encoding.UTF8;
                mensaje.Body = html;
                mensaje.BodyEncoding = Encoding.UTF8;
                mensaje.IsBodyHtml = true;
                if (archivo != "")
                    mensaje.Attachments.Add(new Attachment(ruta + archivo));
                cliente.Send(mensaje);
            }
        }
    }
}
