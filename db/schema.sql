-- Tablas de MensajeAlumno en SQL Server (T-SQL).

CREATE TABLE dbo.Alumnos (
    clave_unica NVARCHAR(20) NOT NULL PRIMARY KEY,
    apellido_paterno NVARCHAR(50) NOT NULL,
    apellido_materno NVARCHAR(50) NOT NULL,
    nombre NVARCHAR(50) NOT NULL,
    actualizo_foto BIT NOT NULL DEFAULT 0,
    verificacion_correos BIT NOT NULL DEFAULT 0,
    Solicitud_Restaura_Correo BIT NOT NULL DEFAULT 0
);

CREATE TABLE dbo.AutoridadesCargos (
    clave_carrera NVARCHAR(20) NOT NULL PRIMARY KEY,
    NombreUsuario NVARCHAR(50) NOT NULL,
    nombre_autoridad_cargo NVARCHAR(100) NOT NULL
);

CREATE TABLE dbo.ConversacionAvisos (
    id_mensaje INT NOT NULL,
    clave_ciclo_escolar NVARCHAR(9) NOT NULL,
    periodo NVARCHAR(2) NOT NULL,
    clave_carrera NVARCHAR(20) NOT NULL,
    tipo_mensaje NVARCHAR(2) NOT NULL,
    id_origen NVARCHAR(50) NOT NULL,
    id_destino NVARCHAR(50) NOT NULL,
    fecha_hora DATETIME NOT NULL,
    txt_mensaje NVARCHAR(1000) NOT NULL,
    conversacion_finalizada BIT NOT NULL DEFAULT 0,
    con_archivos BIT NULL,
    PRIMARY KEY (clave_ciclo_escolar, periodo, clave_carrera, id_mensaje)
);

CREATE TABLE dbo.ConversacionAvisos_Archivos (
    clave_unica NVARCHAR(20) NOT NULL,
    destino NVARCHAR(20) NOT NULL,
    nombre_archivo NVARCHAR(255) NOT NULL,
    archivo VARBINARY(MAX) NOT NULL,
    fecha_envio DATETIME NOT NULL,
    fecha_revision DATETIME NULL
);
