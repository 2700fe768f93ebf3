#!/usr/bin/env python3
"""SQL Server stand-in for MensajeAlumno: a small TDS 7.4 server over SQLite, not SQL Server.

It answers what System.Data.SqlClient sends for this project's queries: PRELOGIN (without
encryption), LOGIN7, SQL batches and sp_executesql calls. Each statement's T-SQL is translated
for SQLite (GETDATE, '+' on strings, CONVERT, CAST, DATEADD, ISNULL, TOP, OUTPUT DELETED, dbo.)
and SQLite computes the result sets, the row counts, or the error that SqlClient throws.

    /usr/bin/python3 stubs/tds_server.py --port 14330 [--data FILE.sql] [--clock FILE]

The database lives in memory: it is made from db/schema.sql, then FILE.sql runs. --clock names a
file that may hold a number of seconds that GETDATE() adds to this machine's clock.
"""
import argparse
import calendar
import datetime
import os
import re
import socketserver
import sqlite3
import struct
import threading

RAIZ = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
COLACION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
TAMANO_PAQUETE = 4096
ES_FECHA = re.compile(r'\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}')
LITERAL_O_COMENTARIO = re.compile(r"--[^\n]*|(?<!\w)N?('(?:[^']|'')*')")
reloj = None
candado = threading.Lock()


class Texto(str):
    """A value read from a character column, never taken for a date."""


# T-SQL functions that SQLite lacks. Dates are kept as text 'yyyy-mm-dd hh:mi:ss.mmm'.
def texto_fecha(d):
    return d.strftime('%Y-%m-%d %H:%M:%S.%f')[:-3]


def fecha(valor):
    return datetime.datetime.fromisoformat(str(valor).replace('/', '-'))


def getdate():
    desfase = 0.0
    if reloj and os.path.exists(reloj):
        with open(reloj) as f:
            desfase = float(f.read().strip() or 0)
    return texto_fecha(datetime.datetime.now() + datetime.timedelta(seconds=desfase))


def dateadd(unidad, n, valor):
    if n is None or valor is None:
        return None
    d, unidad, n = fecha(valor), unidad.lower(), int(n)
    if unidad in ('year', 'month'):
        meses = d.month - 1 + n * (12 if unidad == 'year' else 1)
        anio, mes = d.year + meses // 12, meses % 12 + 1
        return texto_fecha(d.replace(year=anio, month=mes, day=min(d.day, calendar.monthrange(anio, mes)[1])))
    segundos = {'day': 86400, 'hour': 3600, 'minute': 60, 'second': 1}[unidad]
    return texto_fecha(d + datetime.timedelta(seconds=n * segundos))


def convert(tipo, valor, estilo=None):
    if valor is None:
        return None
    tipo = tipo.upper()
    if tipo == 'INT':
        return int(valor)
    if tipo == 'DATETIME':
        return texto_fecha(fecha(valor))
    if estilo == 111:
        return fecha(valor).strftime('%Y/%m/%d')
    if estilo == 120:
        return fecha(valor).strftime('%Y-%m-%d %H:%M:%S')
    return str(valor)


def abre_base():
    for tipo in ('NVARCHAR', 'VARCHAR'):
        sqlite3.register_converter(tipo, lambda b: Texto(b.decode('utf-8')))
    sqlite3.register_converter('DATETIME', lambda b: fecha(b.decode('utf-8')))
    sqlite3.register_converter('BIT', lambda b: bool(int(b)))
    base = sqlite3.connect(':memory:', detect_types=sqlite3.PARSE_DECLTYPES, isolation_level=None, check_same_thread=False)
    base.create_function('GETDATE', 0, getdate)
    base.create_function('DATEADD', 3, dateadd)
    base.create_function('CONVERT', 2, convert)
    base.create_function('CONVERT', 3, convert)
    base.create_function('YEAR', 1, lambda v: None if v is None else fecha(v).year)
    base.create_function('MONTH', 1, lambda v: None if v is None else fecha(v).month)
    return base


def traduce(sql):
    """Splits a T-SQL batch into statements and translates each one for SQLite."""
    literales = []

    def guarda(m):
        if not m.group(1):
            return ' '  # a comment
        literales.append(m.group(1))
        return '\x00%d\x00' % (len(literales) - 1)

    sentencias = []
    for s in LITERAL_O_COMENTARIO.sub(guarda, sql).split(';'):
        if not s.strip():
            continue
        s = re.sub(r'\bdbo\.', '', s, flags=re.I)
        s = re.sub(r'\bISNULL\s*\(', 'IFNULL(', s, flags=re.I)
        s = re.sub(r'\b(CONVERT|DATEADD)\s*\(\s*(\w+)(\s*\(\s*\w+\s*\))?\s*,', r"\1('\2',", s, flags=re.I)
        s = re.sub(r'\b0x([0-9a-f]*)\b', r"X'\1'", s, flags=re.I)
        s = re.sub(r'\(\s*MAX\s*\)', '', s, flags=re.I)
        s = s.replace('+', '||')
        m = re.search(r'\bTOP\s*\(?\s*(\d+)\s*\)?', s, re.I)
        if m:
            s = s[:m.start()] + s[m.end():] + ' LIMIT ' + m.group(1)
        m = re.search(r'\bOUTPUT\s+(DELETED\.\w+(\s*,\s*DELETED\.\w+)*)', s, re.I)
        if m:
            s = s[:m.start()] + s[m.end():] + ' RETURNING ' + re.sub(r'(?i)DELETED\.', '', m.group(1))
        sentencias.append(re.sub('\x00(\\d+)\x00', lambda m: literales[int(m.group(1))], s))
    return sentencias


def ejecuta(sql, parametros):
    """Runs a batch: a (columns or None, rows, count) for each statement."""
    resultados = []
    with candado:
        for sentencia in traduce(sql):
            cursor = base.execute(sentencia, parametros)
            if cursor.description:
                filas = cursor.fetchall()
                resultados.append(([d[0] for d in cursor.description], filas, len(filas)))
            else:
                resultados.append((None, None, max(cursor.rowcount, 0)))
    return resultados


# TDS encoding (MS-TDS).
def b_varchar(texto):
    u = texto.encode('utf-16-le')
    return bytes([len(u) // 2]) + u


def plp(b):
    return struct.pack('<Q', len(b)) + (struct.pack('<I', len(b)) + b if b else b'') + b'\x00\x00\x00\x00'


def fecha_tds(d):
    segundos = d.hour * 3600 + d.minute * 60 + d.second + d.microsecond / 1e6
    return b'\x08' + struct.pack('<iI', (d.date() - datetime.date(1900, 1, 1)).days, round(segundos * 300))


# Column types: TYPE_INFO, a value's bytes, a null's bytes.
TIPOS = {
    bool: (b'\x68\x01', lambda v: b'\x01' + bytes([v]), b'\x00'),
    int: (b'\x26\x08', lambda v: b'\x08' + struct.pack('<q', v), b'\x00'),
    float: (b'\x6d\x08', lambda v: b'\x08' + struct.pack('<d', v), b'\x00'),
    datetime.datetime: (b'\x6f\x08', fecha_tds, b'\x00'),
    bytes: (b'\xa5\xff\xff', plp, b'\xff' * 8),
    str: (b'\xe7\xff\xff' + COLACION, lambda v: plp(str(v).encode('utf-16-le')), b'\xff' * 8),
}


def conjunto(columnas, filas):
    """COLMETADATA and ROW tokens; a column's type comes from its values."""
    filas = [list(f) for f in filas]
    tipos = []
    for c in range(len(columnas)):
        valores = [f[c] for f in filas if f[c] is not None]
        if valores and all(type(v) is str and ES_FECHA.fullmatch(v) for v in valores):
            for f in filas:
                f[c] = None if f[c] is None else fecha(f[c])
        clases = {type(f[c]) for f in filas if f[c] is not None}
        tipos.append(TIPOS.get(clases.pop() if len(clases) == 1 else str, TIPOS[str]))
    salida = b'\x81' + struct.pack('<H', len(columnas))
    for nombre, tipo in zip(columnas, tipos):
        salida += struct.pack('<IH', 0, 1) + tipo[0] + b_varchar(nombre)
    for f in filas:
        salida += b'\xd1' + b''.join(tipo[2] if v is None else tipo[1](v) for v, tipo in zip(f, tipos))
    return salida


def hecho(token, estado, cuenta):
    return struct.pack('<BHHQ', token, estado, 0, cuenta)


def error(texto):
    u = texto.encode('utf-16-le')
    cuerpo = struct.pack('<iBBH', 50000, 1, 16, len(u) // 2) + u + b_varchar('tds_server') + b_varchar('') + struct.pack('<i', 1)
    return b'\xaa' + struct.pack('<H', len(cuerpo)) + cuerpo


def env_change(tipo, nuevo, viejo):
    cuerpo = bytes([tipo]) + nuevo + viejo
    return b'\xe3' + struct.pack('<H', len(cuerpo)) + cuerpo


def prelogin():
    opciones = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
    posicion, cabecera, datos = 5 * len(opciones) + 1, b'', b''
    for token, valor in opciones:
        cabecera += struct.pack('>BHH', token, posicion + len(datos), len(valor))
        datos += valor
    return cabecera + b'\xff' + datos


def login():
    ack = b'\x01' + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar('tds_server') + bytes([15, 0, 0, 0])
    return (b'\xad' + struct.pack('<H', len(ack)) + ack
            + env_change(1, b_varchar('MensajeAlumno'), b_varchar('master'))
            + env_change(4, b_varchar(str(TAMANO_PAQUETE)), b_varchar(str(TAMANO_PAQUETE)))
            + env_change(7, b'\x05' + COLACION, b'\x00')
            + hecho(0xFD, 0, 0))


def lee_valor(d, p):
    """Reads one RPC parameter's TYPE_INFO and value at p; gives (value, next position)."""
    tipo = d[p]
    p += 1
    if tipo in (0xE7, 0xA7, 0xA5):  # NVARCHAR, VARCHAR, VARBINARY
        maximo = struct.unpack_from('<H', d, p)[0]
        p += 2 if tipo == 0xA5 else 7
        if maximo == 0xFFFF:
            total = struct.unpack_from('<Q', d, p)[0]
            p += 8
            if total == 0xFFFFFFFFFFFFFFFF:
                return None, p
            b = b''
            while True:
                n = struct.unpack_from('<I', d, p)[0]
                p += 4
                if n == 0:
                    break
                b, p = b + d[p:p + n], p + n
        else:
            n = struct.unpack_from('<H', d, p)[0]
            p += 2
            if n == 0xFFFF:
                return None, p
            b, p = d[p:p + n], p + n
        return (b.decode('utf-16-le') if tipo == 0xE7 else b.decode('cp1252') if tipo == 0xA7 else b), p
    if tipo in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
        n = d[p + 1]
        b, p = d[p + 2:p + 2 + n], p + 2 + n
        if n == 0:
            return None, p
        if tipo == 0x6D:
            return struct.unpack('<d' if n == 8 else '<f', b)[0], p
        if tipo == 0x6F:
            dias, tics = struct.unpack('<iI', b)
            return texto_fecha(datetime.datetime(1900, 1, 1) + datetime.timedelta(days=dias, seconds=tics / 300)), p
        return int.from_bytes(b, 'little', signed=True), p
    raise ValueError('Tipo de parámetro no soportado: 0x%02X' % tipo)


def rpc(d):
    """sp_executesql: the statement, its declarations, then the named values."""
    p = struct.unpack_from('<I', d)[0]  # ALL_HEADERS
    largo = struct.unpack_from('<H', d, p)[0]
    if largo == 0xFFFF:
        procedimiento, p = struct.unpack_from('<H', d, p + 2)[0], p + 4
    else:
        procedimiento, p = d[p + 2:p + 2 + 2 * largo].decode('utf-16-le').lower(), p + 2 + 2 * largo
    if procedimiento not in (10, 'sp_executesql'):
        raise ValueError('Procedimiento no soportado: %s' % procedimiento)
    p += 2
    valores = []
    while p < len(d):
        n = d[p]
        nombre = d[p + 1:p + 1 + 2 * n].decode('utf-16-le')
        valor, p = lee_valor(d, p + 2 + 2 * n)
        valores.append((nombre, valor))
    return valores[0][1], {nombre.lstrip('@'): valor for nombre, valor in valores[2:]}


def respuesta(datos, es_rpc):
    try:
        if es_rpc:
            sql, parametros = rpc(datos)
        else:
            sql, parametros = datos[struct.unpack_from('<I', datos)[0]:].decode('utf-16-le'), {}
        resultados = ejecuta(sql, parametros)
    except Exception as e:
        return error(str(e)) + hecho(0xFE if es_rpc else 0xFD, 0x02, 0)
    salida = b''
    for n, (columnas, filas, cuenta) in enumerate(resultados):
        if columnas is not None:
            salida += conjunto(columnas, filas)
        mas = 0x01 if es_rpc or n < len(resultados) - 1 else 0
        salida += hecho(0xFF if es_rpc else 0xFD, 0x10 | mas, cuenta)
    if es_rpc:
        return salida + b'\x79' + struct.pack('<i', 0) + hecho(0xFE, 0, 0)
    return salida or hecho(0xFD, 0, 0)


class Conexion(socketserver.StreamRequestHandler):
    def recibe(self):
        tipo, datos = None, b''
        while True:
            cabecera = self.rfile.read(8)
            if len(cabecera) < 8:
                return None, None
            tipo, estado, largo = struct.unpack('>BBH', cabecera[:4])
            datos += self.rfile.read(largo - 8)
            if estado & 0x01:
                return tipo, datos

    def envia(self, datos):
        tramo = TAMANO_PAQUETE - 8
        partes = [datos[i:i + tramo] for i in range(0, len(datos), tramo)] or [b'']
        for n, parte in enumerate(partes):
            ultimo = 1 if n == len(partes) - 1 else 0
            self.wfile.write(struct.pack('>BBHHBB', 0x04, ultimo, len(parte) + 8, 0, (n + 1) % 256, 0) + parte)
        self.wfile.flush()

    def handle(self):
        while True:
            tipo, datos = self.recibe()
            if tipo is None:
                return
            if tipo == 0x12:
                self.envia(prelogin())
            elif tipo == 0x10:
                self.envia(login())
            elif tipo in (0x01, 0x03):
                self.envia(respuesta(datos, tipo == 0x03))
            elif tipo == 0x06:
                self.envia(hecho(0xFD, 0x20, 0))


if __name__ == '__main__':
    argumentos = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    argumentos.add_argument('--port', type=int, required=True)
    argumentos.add_argument('--data')
    argumentos.add_argument('--clock')
    opciones = argumentos.parse_args()
    reloj = opciones.clock
    base = abre_base()
    for archivo in [os.path.join(RAIZ, 'db', 'schema.sql')] + ([opciones.data] if opciones.data else []):
        with open(archivo, encoding='utf-8') as f:
            ejecuta(f.read(), {})
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    servidor = socketserver.ThreadingTCPServer(('127.0.0.1', opciones.port), Conexion)
    servidor.daemon_threads = True
    print('tds_server: 127.0.0.1:%d' % opciones.port, flush=True)
    servidor.serve_forever()
