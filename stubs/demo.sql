-- Demo data of the start command (bash run.sh start), run by the SQL Server stand-in after
-- db/schema.sql. Every date and the school cycle and period come from GETDATE(), so it stays valid
-- whatever day it runs.
INSERT INTO dbo.AutoridadesCargos (clave_carrera, NombreUsuario, nombre_autoridad_cargo)
VALUES ('ECO01', 'jperez', 'Coordinación de la Licenciatura en Economía');

INSERT INTO dbo.Alumnos (clave_unica, apellido_paterno, apellido_materno, nombre, actualizo_foto, verificacion_correos, Solicitud_Restaura_Correo)
VALUES ('A123456', 'García', 'López', 'Ana', 1, 0, 0);

INSERT INTO dbo.ConversacionAvisos (id_mensaje, clave_ciclo_escolar, periodo, clave_carrera, tipo_mensaje, id_origen, id_destino, fecha_hora, txt_mensaje, conversacion_finalizada, con_archivos)
SELECT m.id_mensaje, c.ciclo, c.periodo, 'ECO01', m.tipo, m.origen, m.destino, DATEADD(second, m.segundos, GETDATE()), m.texto, 0, m.archivos
FROM (SELECT CASE WHEN MONTH(GETDATE()) > 4
                  THEN CAST(YEAR(GETDATE()) AS VARCHAR(4)) + '-' + CAST(YEAR(DATEADD(year, 1, GETDATE())) AS VARCHAR(4))
                  ELSE CAST(YEAR(DATEADD(year, -1, GETDATE())) AS VARCHAR(4)) + '-' + CAST(YEAR(GETDATE()) AS VARCHAR(4)) END AS ciclo,
             CASE WHEN MONTH(GETDATE()) BETWEEN 5 AND 10 THEN 'S1' ELSE 'S2' END AS periodo) AS c,
     (SELECT 1 AS id_mensaje, '02' AS tipo, 'A123456' AS origen, 'ECO01' AS destino, -86400 AS segundos, '¿Dónde entrego mi constancia de servicio social?' AS texto, NULL AS archivos
      UNION ALL SELECT 2, '01', 'jperez', 'A123456', -7200, 'Puede enviarla escaneada por este medio, ', NULL
      UNION ALL SELECT 3, '01', 'jperez', 'A123456', -7199, 'junto con su comprobante de pago.', NULL
      UNION ALL SELECT 4, '02', 'A123456', 'ECO01', -3600, 'Le envío la constancia y el comprobante.', 1
      UNION ALL SELECT 5, '02', 'B654321', 'ECO01', -1728000, 'Le envío mi horario.', 1) AS m;

INSERT INTO dbo.ConversacionAvisos_Archivos (clave_unica, destino, nombre_archivo, archivo, fecha_envio, fecha_revision)
SELECT 'A123456', 'ECO01', 'constancia.txt', 0x436F6E7374616E63696120646520736572766963696F20736F6369616C20646520416E612047617263C3AD61204CC3B370657A2E, DATEADD(second, -3600, GETDATE()), NULL
UNION ALL SELECT 'A123456', 'ECO01', 'comprobante.txt', 0x436F6D70726F62616E7465206465207061676F20646520416E612047617263C3AD61204CC3B370657A2E, DATEADD(second, -3600, GETDATE()), NULL
UNION ALL SELECT 'B654321', 'ECO01', 'horario.txt', 0x486F726172696F2076656E6369646F2E, DATEADD(day, -20, GETDATE()), NULL;
