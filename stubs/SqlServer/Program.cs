// Stand-in for SQL Server, which no registry here serves. It listens on 127.0.0.1:1433, answers the
// part of TDS 7.4 (MS-TDS) that System.Data.SqlClient uses for the site's statements, and hands each
// statement on to SQLite. Usage: SqlServer <schema .sql> <database file>; a missing database file is
// created from the schema.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

static class Program
{
    const byte ColMetadata = 0x81, EnvChange = 0xE3, Row = 0xD1, Error = 0xAA, LoginAck = 0xAD, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static string connectionString;

    static void Main(string[] args)
    {
        connectionString = "Data Source=" + args[1];
        if (!File.Exists(args[1]))
        {
            using (var db = new SqliteConnection(connectionString))
            {
                db.Open();
                SqliteCommand create = db.CreateCommand();
                create.CommandText = File.ReadAllText(args[0]);
                create.ExecuteNonQuery();
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (var db = new SqliteConnection(connectionString))
            {
                db.Open();
                NetworkStream stream = client.GetStream();
                byte type;
                byte[] message;
                while ((message = Receive(stream, out type)) != null)
                {
                    var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                    if (type == 0x12)
                    {
                        // PRELOGIN: VERSION, and ENCRYPTION not supported, so no TLS follows.
                        reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2 });
                    }
                    else if (type == 0x10)
                    {
                        // LOGIN7: any login is taken; the answer names TDS 7.4 and the collation that the
                        // client writes with its string parameters.
                        reply.Write(new byte[] { EnvChange, 8, 0, 7, (byte)Collation.Length });
                        reply.Write(Collation);
                        reply.Write((byte)0);
                        reply.Write(LoginAck);
                        reply.Write((ushort)(1 + 4 + 1 + 2 * "SqlServer".Length + 4));
                        reply.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                        WriteBVarChar(reply, "SqlServer");
                        reply.Write(new byte[] { 16, 0, 0, 0 });
                        WriteDone(reply, Done, 0, 0);
                    }
                    else if (type == 0x01)
                    {
                        // SQL batch: ALL_HEADERS, then the statement text.
                        int headers = BitConverter.ToInt32(message, 0);
                        Run(db, Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<SqliteParameter>(), reply, Done, Done);
                    }
                    else if (type == 0x03)
                    {
                        // RPC of sp_executesql: the statement, its declarations, then one value a parameter.
                        var reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
                        reader.ReadBytes(reader.ReadInt32() - 4);
                        int procedure = reader.ReadUInt16();
                        reader.ReadBytes(procedure == 0xFFFF ? 2 + 2 : 2 * procedure + 2);
                        string statement = null;
                        var parameters = new List<SqliteParameter>();
                        for (int i = 0; reader.BaseStream.Position < message.Length; i++)
                        {
                            string name = new string(reader.ReadChars(reader.ReadByte()));
                            byte status = reader.ReadByte();
                            string value = ReadNVarChar(reader);
                            if (i == 0)
                                statement = value;
                            // A parameter sent as "default value" (a null in SqlClient) is left unset, so
                            // the statement fails, as sp_executesql fails with no default to give it.
                            else if (i > 1 && (status & 2) == 0)
                                parameters.Add(new SqliteParameter(name, (object)value ?? DBNull.Value));
                        }
                        Run(db, statement, parameters, reply, DoneInProc, DoneProc);
                    }
                    else
                    {
                        throw new NotSupportedException("TDS packet type " + type);
                    }
                    Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("Connection closed: " + e.Message);
        }
    }

    /// <summary>Runs a statement and writes its result sets, row counts or error as TDS tokens.</summary>
    static void Run(SqliteConnection db, string statement, List<SqliteParameter> parameters, BinaryWriter w, byte innerDone, byte lastDone)
    {
        SqliteCommand command = db.CreateCommand();
        command.CommandText = statement;
        command.Parameters.AddRange(parameters);
        try
        {
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0)
                        continue;
                    // Integer columns go as INTN and the others as NVARCHAR, after the table's declared types.
                    var isInt = new bool[reader.FieldCount];
                    w.Write(ColMetadata);
                    w.Write((ushort)reader.FieldCount);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        isInt[i] = reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT");
                        w.Write(0);
                        w.Write((ushort)1);
                        if (isInt[i])
                        {
                            w.Write(new byte[] { 0x26, 4 });
                        }
                        else
                        {
                            w.Write((byte)0xE7);
                            w.Write((ushort)8000);
                            w.Write(Collation);
                        }
                        WriteBVarChar(w, reader.GetName(i));
                    }
                    long rows = 0;
                    for (; reader.Read(); rows++)
                    {
                        w.Write(Row);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (isInt[i])
                            {
                                w.Write((byte)(reader.IsDBNull(i) ? 0 : 4));
                                if (!reader.IsDBNull(i))
                                    w.Write(reader.GetInt32(i));
                            }
                            else
                            {
                                string text = reader.IsDBNull(i) ? null : reader.GetString(i);
                                w.Write((ushort)(text == null ? 0xFFFF : 2 * text.Length));
                                w.Write((text ?? "").ToCharArray());
                            }
                        }
                    }
                    WriteDone(w, innerDone, DoneMore | DoneCount, rows);
                } while (reader.NextResult());
                WriteDone(w, lastDone, reader.RecordsAffected < 0 ? 0 : DoneCount, reader.RecordsAffected);
            }
        }
        catch (Exception e)
        {
            // A failed statement reaches the client as an ERROR token, that is as a SqlException.
            w.Write(Error);
            w.Write((ushort)(4 + 1 + 1 + 2 + 2 * e.Message.Length + 1 + 1 + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)e.Message.Length);
            w.Write(e.Message.ToCharArray());
            WriteBVarChar(w, "");
            WriteBVarChar(w, "");
            w.Write(1);
            WriteDone(w, lastDone, DoneError, 0);
        }
    }

    /// <summary>An NVARCHAR parameter value (the type of every string parameter), or null.</summary>
    static string ReadNVarChar(BinaryReader reader)
    {
        byte type = reader.ReadByte();
        ushort maxLength = reader.ReadUInt16();
        if (type != 0xE7 || maxLength == 0xFFFF)
            throw new NotSupportedException("parameter type " + type + " of length " + maxLength);
        reader.ReadBytes(Collation.Length);
        ushort length = reader.ReadUInt16();
        return length == 0xFFFF ? null : new string(reader.ReadChars(length / 2));
    }

    static void WriteBVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length);
        w.Write(text.ToCharArray());
    }

    static void WriteDone(BinaryWriter w, byte token, int status, long count)
    {
        w.Write(token);
        w.Write((ushort)status);
        w.Write((ushort)0);
        w.Write(count);
    }

    /// <summary>A whole message from the client, its packets joined, or null when the client has gone.</summary>
    static byte[] Receive(Stream stream, out byte type)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        do
        {
            if (stream.ReadAtLeast(header, header.Length, false) < header.Length)
                return null;
            var body = new byte[(header[2] << 8 | header[3]) - header.Length];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 1) == 0);
        type = header[0];
        return message.ToArray();
    }

    /// <summary>Sends a reply as tabular result packets of at most 4096 bytes, the last marked end of message.</summary>
    static void Send(Stream stream, byte[] reply)
    {
        int offset = 0;
        for (byte packet = 1; ; packet++)
        {
            int length = Math.Min(4096 - 8, reply.Length - offset);
            bool last = offset + length == reply.Length;
            stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet, 0 });
            stream.Write(reply, offset, length);
            offset += length;
            if (last)
                return;
        }
    }
}
