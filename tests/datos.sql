-- Data of the tests, run by the SQL Server stand-in after db/schema.sql; each test adds its messages and files.
INSERT INTO dbo.AutoridadesCargos (clave_carrera, NombreUsuario, nombre_autoridad_cargo)
VALUES ('LIC01', 'usuario1', 'Coordinación de la Licenciatura');

INSERT INTO dbo.Alumnos (clave_unica, apellido_paterno, apellido_materno, nombre, actualizo_foto, verificacion_correos, Solicitud_Restaura_Correo)
VALUES ('A001', 'García', 'López', 'Ana', 1, 0, 0);
