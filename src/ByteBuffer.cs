/*
 * Wraps one MemoryStream with either a BinaryWriter or a BinaryReader to build and parse
 * little-endian binary packets, and hands results to Lua as LuaByteBuffer. A buffer built without
 * data is write-only and its reader is null; a buffer built from data is read-only and its writer
 * is null, so calling the other side's methods throws NullReferenceException. Packets are framed
 * by calling BeginWrite, which reserves a 4-byte length, then the Write methods, then EndWrite,
 * which fills that length in.
 */
using System.IO;
using System;
using LuaInterface;
using UnityEngine;

public class ByteBuffer
{
    /// <summary>
    /// The same stream backs whichever of writer or reader the constructor creates.
    /// </summary>
    MemoryStream stream;
    BinaryWriter writer;
    BinaryReader reader;

    /// <summary>
    /// use existed data to construct buffer
    /// </summary>
    public ByteBuffer(byte[] data = null)
    {
        if (data == null)
        {
            stream = new MemoryStream();
            writer = new BinaryWriter(stream);
        }
        else
        {
            // publiclyVisible is true so GetBuffer and ToBytes can return the caller's own array
            // rather than a copy.
            stream = new MemoryStream(data, 0, data.Length, true, true);
            reader = new BinaryReader(stream);
        }
    }

    public void WriteByte(byte v)
    {
        writer.Write(v);
    }

    public byte ReadByte()
    {
        return reader.ReadByte();
    }

    public void WriteInt(int v)
    {
        writer.Write(v);
    }

    public int ReadInt()
    {
        return reader.ReadInt32();
    }

    public void WriteInt16(Int16 v)
    {
        writer.Write(v);
    }

    /// <summary>
    /// The signed 16-bit value is widened to int, so its sign is kept.
    /// </summary>
    public int ReadInt16()
    {
        return reader.ReadInt16();
    }

    /// <summary>
    /// Writes an unsigned 16-bit value, unlike WriteInt16, which writes a signed one.
    /// </summary>
    public void WriteShort(UInt16 v)
    {
        writer.Write(v);
    }

    public UInt16 ReadShort()
    {
        return reader.ReadUInt16();
    }

    public void WriteLong(long v)
    {
        writer.Write(v);
    }

    public long ReadLong()
    {
        return reader.ReadInt64();
    }

    public void WriteFloat(float v)
    {
        writer.Write(v);
    }

    public float ReadFloat()
    {
        return reader.ReadSingle();
    }

    public void WriteDouble(double v)
    {
        writer.Write(v);
    }

    public double ReadDouble()
    {
        return reader.ReadDouble();
    }

    public void WriteBool(bool v)
    {
        writer.Write(v);
    }

    public bool ReadBool()
    {
        return reader.ReadBoolean();
    }

    public void WriteString(string v)
    {
        writer.Write(v);
    }

    public string ReadString()
    {
        return reader.ReadString();
    }

    public void WriteBytes(byte[] v)
    {
        // The int32 count prefix is what ReadBytes reads back before the data.
        writer.Write(v.Length);
        writer.Write(v);
    }

    public byte[] ReadBytes()
    {
        int len = ReadInt();
        // BinaryReader.ReadBytes returns a shorter array if the stream ends before len bytes.
        return reader.ReadBytes(len);
    }

    public void WriteBuffer(LuaByteBuffer strBuffer)
    {
        // Raw bytes with no length prefix, so the reader must already know the length to pass to
        // ReadBuffer.
        writer.Write(strBuffer.buffer);
    }

    public LuaByteBuffer ReadBuffer(int len)
    {
        byte[] bytes = reader.ReadBytes(len);
        return new LuaByteBuffer(bytes);
    }

    public void WriteVector3(Vector3 v)
    {
        writer.Write(v.x);
        writer.Write(v.y);
        writer.Write(v.z);
    }

    public Vector3 ReadVector3()
    {
        return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
    }

    public void WriteShortVector3(Vector3 v)
    {
        // Keeps one decimal digit by scaling by 10 and truncating toward zero: 1.27 becomes 12.7,
        // then 12, and reads back as 1.2, while -1.27 reads back as -1.2. Only values within about
        // ±3276.7 fit in a short.
        writer.Write((short)(v.x * 10));
        writer.Write((short)(v.y * 10));
        writer.Write((short)(v.z * 10));
    }

    public Vector3 ReadShortVector3()
    {
        return new Vector3(reader.ReadInt16() / 10.0f, reader.ReadInt16() / 10.0f, reader.ReadInt16() / 10.0f);
    }

    public void Flush()
    {
        writer.Flush();
    }

    public byte[] ToBytes()
    {
        // A write buffer returns an exact copy of the written bytes; a read buffer returns the
        // array it was built from.
        if (writer != null)
        {
            writer.Flush();
            return stream.ToArray();
        }
        return stream.GetBuffer();
    }

    public LuaByteBuffer ToLuaBytes()
    {
        return new LuaByteBuffer(ToBytes());
    }

    public byte[] GetBuffer()
    {
        // On a write buffer this array can be longer than GetLength, because capacity grows ahead
        // of the data.
        return stream.GetBuffer();
    }

    public int GetLength()
    {
        return (int)stream.Length;
    }

    public void Seek(int offset)
    {
        // Moves the write position to an absolute offset; this is valid only on write buffers.
        writer.Seek(offset, SeekOrigin.Begin);
    }

    public void BeginWrite(int capacity = 0)
    {
        // Setting Capacity below the current length throws ArgumentOutOfRangeException, so this
        // must run before anything has been written.
        stream.Capacity = capacity;
        WriteInt(0);  //first write the beginning int32 length, total packet length field value
    }

    public void EndWrite()
    {
        // For a 10-byte payload the stream is 14 bytes long, so 10 is written at offset 0. The
        // writer then sits at offset 4, and any further write would overwrite the payload.
        writer.Seek(0, SeekOrigin.Begin);
        WriteInt((int)stream.Length - 4); //the total packet length, excluding length field size
        writer.Flush();
    }

    public void Write(params object[] args)
    {
        WriteParams(args);
    }

    public void WriteParams(object[] args)
    {
        int objCount = args.Length;

        for (int i = 0; i < objCount; i++)
        {
            object o = args[i];
            // A null element throws here. Types must match exactly, so any type not listed, such
            // as Int16, is skipped without being written.
            Type t = o.GetType();

            if (t == typeof(Single))
            {
                WriteFloat((Single)o);
            }
            else if (t == typeof(Int32))
            {
                WriteInt((Int32)o);
            }
            else if (t == typeof(bool))
            {
                WriteBool((bool)o);
            }
            else if (t == typeof(Vector3))
            {
                WriteVector3((Vector3)o);
            }
            else if (t == typeof(string))
            {
                WriteString((string)o);
            }
            else if (t == typeof(Double))
            {
                WriteDouble((Double)o);
            }
            else if (t == typeof(UInt16))
            {
                WriteShort((UInt16)o);
            }
            else if (t == typeof(Int64))
            {
                WriteLong((Int64)o);
            }
            else if (t == typeof(byte))
            {
                WriteByte((byte)o);
            }
        }
    }
}
