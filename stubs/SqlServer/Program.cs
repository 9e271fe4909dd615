// Stand-in for SQL Server: enough TDS 7.4 for Microsoft.Data.SqlClient (Encrypt=False) on 127.0.0.1:1433,
// any login; runs the .sql files named as arguments, then each batch, on one in-memory SQLite database.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

// Connections get separate async loops but share one locked SQLite connection; replies go out in
// packets of at most 4096 bytes.
var db = new SqliteConnection("Data Source=:memory:");
db.Open();
foreach (var file in args) Batch(File.ReadAllText(file));
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
while (true) _ = Serve(listener.AcceptTcpClient().GetStream());

async Task Serve(NetworkStream stream)
{
    using var _ = stream;
    var head = new byte[8];
    while (await stream.ReadAtLeastAsync(head, 8, false) == 8)
    {
        var body = new byte[(head[2] << 8 | head[3]) - 8];
        await stream.ReadExactlyAsync(body);
        var reply = head[0] switch
        {
            0x12 => [0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2],
            0x10 => [0xAD, 10, 0, 1, 0x74, 0, 0, 4, 0, 0, 0, 0, 0, .. Done(0)],
            _ => Batch(Encoding.Unicode.GetString(body[BitConverter.ToInt32(body)..])),
        };
        for (var i = 0; i < reply.Length; i += 4088)
        {
            var size = Math.Min(4088, reply.Length - i) + 8;
            stream.Write([4, (byte)(i + 4088 >= reply.Length ? 1 : 0), (byte)(size >> 8), (byte)size, 0, 0, 1, 0]);
            stream.Write(reply, i, size - 8);
        }
    }
}

byte[] Batch(string sql)
{
    lock (db)
    {
        using var reader = new SqliteCommand(sql, db).ExecuteReader();
        if (reader.FieldCount == 0) return Done(reader.RecordsAffected);
        var output = new MemoryStream();
        var writer = new BinaryWriter(output);
        writer.Write((byte)0x81);
        writer.Write((short)reader.FieldCount);
        for (var i = 0; i < reader.FieldCount; i++)
        {
            // Every column is sent as nvarchar text, unlike SQL Server, which reports each
            // column's own type.
            writer.Write([0, 0, 0, 0, 1, 0, 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34, (byte)reader.GetName(i).Length]);
            writer.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
        }
        long rows = 0;
        for (; reader.Read(); rows++)
        {
            writer.Write((byte)0xD1);
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var text = reader.IsDBNull(i) ? null : Encoding.Unicode.GetBytes(reader.GetString(i));
                writer.Write((ushort)(text?.Length ?? 0xFFFF));
                writer.Write(text ?? []);
            }
        }
        return [.. output.ToArray(), .. Done(rows)];
    }
}

byte[] Done(long rows) => [0xFD, 0x10, 0, 0, 0, .. BitConverter.GetBytes(rows)];
