using System;
using System.Configuration;
using System.Windows.Forms;
using MensajeAlumno;

namespace Ejemplo
{
    // Un programa anfitrión de ejemplo: abre FormMensajeAlumno con la cadena de conexión de su App.config
    // y los otros ocho datos de su línea de comandos.
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length != 8)
            {
                Console.Error.WriteLine("Uso: Ejemplo.exe nombre_usuario nombre_autoridad_cargo clave_carrera clave_unica correo_alumno correo_personal id_dependencia nombre_facultad");
                return;
            }
            string cadena_conexion = ConfigurationManager.ConnectionStrings["MensajeAlumno"].ConnectionString;
            Application.EnableVisualStyles();
            FormMensajeAlumno f = new FormMensajeAlumno(cadena_conexion, args[0], args[1], args[2], args[3], args[4], args[5], args[6], args[7]);
            f.ShowDialog();
            f.Dispose();
        }
    }
}
