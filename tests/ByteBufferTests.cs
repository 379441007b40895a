/*
 * Checks that ByteBuffer gives back what it was given. Each typed write is read back in order by
 * the matching read from a buffer built over the written bytes. A framed packet starts with its
 * body length, and Write chooses the encoding from each value's runtime type.
 */
using System;
using LuaInterface;
using UnityEngine;
using Xunit;

public class ByteBufferTests
{
    [Fact]
    public void EveryTypeIsReadBackInOrder()
    {
        var buffer = new ByteBuffer();
        buffer.WriteByte(7);
        buffer.WriteInt(-70000);
        buffer.WriteInt16(-300);
        // 65000 is out of range for a signed 16-bit value and comes back as 65000, while -300 goes
        // through the signed Int16 pair.
        buffer.WriteShort(65000);
        buffer.WriteLong(1L << 40);
        buffer.WriteFloat(1.5f);
        buffer.WriteDouble(-2.25);
        buffer.WriteBool(true);
        // A non-ASCII string checks that the text round-trips unchanged.
        buffer.WriteString("肥皂");
        buffer.WriteBytes(new byte[] { 1, 2 });
        buffer.WriteVector3(new Vector3(1, 2, 3));
        // The short form keeps less precision: 1.26 comes back as 1.2, while -2.5 and 0 come back
        // exactly.
        buffer.WriteShortVector3(new Vector3(1.26f, -2.5f, 0));
        // ReadBuffer is told how many bytes to take, here 2.
        buffer.WriteBuffer(new LuaByteBuffer(new byte[] { 9, 8 }));
        byte[] bytes = buffer.ToBytes();

        var received = new ByteBuffer(bytes);
        // Before any read, a buffer built over bytes answers those same bytes from both ToBytes
        // and GetBuffer.
        Assert.Equal(bytes, received.ToBytes());
        Assert.Equal(bytes, received.GetBuffer());
        Assert.Equal(7, received.ReadByte());
        Assert.Equal(-70000, received.ReadInt());
        Assert.Equal(-300, received.ReadInt16());
        Assert.Equal(65000, received.ReadShort());
        Assert.Equal(1L << 40, received.ReadLong());
        Assert.Equal(1.5f, received.ReadFloat());
        Assert.Equal(-2.25, received.ReadDouble());
        Assert.True(received.ReadBool());
        Assert.Equal("肥皂", received.ReadString());
        Assert.Equal(new byte[] { 1, 2 }, received.ReadBytes());
        Assert.Equal(new Vector3(1, 2, 3), received.ReadVector3());
        Assert.Equal(new Vector3(1.2f, -2.5f, 0), received.ReadShortVector3());
        Assert.Equal(new byte[] { 9, 8 }, received.ReadBuffer(2).buffer);
    }

    [Fact]
    public void PacketIsFramedByItsLengthAndWritesEachValueByItsType()
    {
        var buffer = new ByteBuffer();
        // The framed packet's first int is the length of everything after it. For N bytes in all
        // it holds N − 4.
        buffer.BeginWrite();
        // The casts matter: the int 7 is read back by ReadInt, while (ushort)3, 9L and (byte)4
        // need ReadShort, ReadLong and ReadByte.
        buffer.Write(1.5f, 7, true, new Vector3(1, 2, 3), "s", 2.5, (ushort)3, 9L, (byte)4);
        buffer.EndWrite();
        byte[] bytes = buffer.ToBytes();
        Assert.Equal(bytes.Length, buffer.GetLength());

        var received = new ByteBuffer(bytes);
        Assert.Equal(bytes.Length - 4, received.ReadInt());
        Assert.Equal(1.5f, received.ReadFloat());
        Assert.Equal(7, received.ReadInt());
        Assert.True(received.ReadBool());
        Assert.Equal(new Vector3(1, 2, 3), received.ReadVector3());
        Assert.Equal("s", received.ReadString());
        Assert.Equal(2.5, received.ReadDouble());
        Assert.Equal(3, received.ReadShort());
        Assert.Equal(9L, received.ReadLong());
        Assert.Equal(4, received.ReadByte());
        // ToLuaBytes gives the whole packet, prefix included, even after every value has been
        // read.
        Assert.Equal(bytes.Length, (int)received.ToLuaBytes().buffer.Length);
    }
}
