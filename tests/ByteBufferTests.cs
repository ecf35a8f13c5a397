/*
 * Exercises the byte buffer as a stream: reading back what was written, capacity growth, seeking
 * from each origin, resizing, a window over part of an array, and the errors for bad arguments,
 * fixed capacity and use after Close.
 */
using System;
using System.IO;
using Xunit;

public class ByteBufferTests
{
    private static readonly byte[] Ten = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

    [Fact]
    public void WrittenBytesReadBack()
    {
        var buffer = new ByteBuffer();
        buffer.Write(Ten, 0, Ten.Length);
        buffer.WriteByte(11);
        buffer.SetPosition(0);
        var read = new byte[20];
        // Read asks for 20 bytes but gets the 11 written, and ReadByte then returns -1 at the end.
        Assert.Equal(11, buffer.Read(read, 0, read.Length));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, new ArraySegment<byte>(read, 0, 11));
        Assert.Equal(-1, buffer.ReadByte());
    }

    [Fact]
    public void CapacityGrowsPastItsEnd()
    {
        var buffer = new ByteBuffer(4);
        buffer.Write(Ten, 0, Ten.Length);
        // Writing ten bytes into a 4-byte buffer raises the reported capacity to 256, and 300 more
        // bytes raise it to 512 while the length becomes 310.
        Assert.Equal(256, buffer.GetRemainingCapacity());
        buffer.Write(new byte[300], 0, 300);
        Assert.Equal(512, buffer.GetRemainingCapacity());
        Assert.Equal(310, buffer.GetLength());
    }

    [Fact]
    public void SeekMovesFromEachOrigin()
    {
        var buffer = new ByteBuffer(Ten);
        Assert.Equal(3, buffer.Seek(3, SeekOrigin.Begin));
        Assert.Equal(5, buffer.Seek(2, SeekOrigin.Current));
        // Seeking -2 from the end of ten bytes gives position 8, where the byte is 9; moving below
        // 0 from any origin throws an IOException.
        Assert.Equal(8, buffer.Seek(-2, SeekOrigin.End));
        Assert.Equal(9, buffer.ReadByte());
        Assert.Throws<IOException>(() => buffer.Seek(-1, SeekOrigin.Begin));
        Assert.Throws<IOException>(() => buffer.Seek(-10, SeekOrigin.Current));
        Assert.Throws<IOException>(() => buffer.Seek(-11, SeekOrigin.End));
    }

    [Fact]
    public void SetLengthClearsWhatItAddsAndKeepsThePositionInside()
    {
        var buffer = new ByteBuffer();
        buffer.Write(Ten, 0, Ten.Length);
        // Shrinking to 4 pulls the position back from 10 to 4, and growing to 6 adds zeros rather
        // than the old bytes 5 and 6.
        buffer.SetLength(4);
        Assert.Equal(4, buffer.GetRelativePosition());
        buffer.SetLength(6);
        Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0 }, buffer.ToArray());
    }

    [Fact]
    public void AWindowShowsOnlyItsBytes()
    {
        // A window of 3 bytes from offset 2 starts at position 0 and reads, copies and writes out
        // only the bytes 3, 4 and 5.
        var buffer = new ByteBuffer(Ten, 2, 3);
        Assert.Equal(3, buffer.GetLength());
        Assert.Equal(0, buffer.GetRelativePosition());
        Assert.Equal(3, buffer.ReadByte());
        Assert.Equal(new byte[] { 3, 4, 5 }, buffer.ToArray());
        var stream = new MemoryStream();
        buffer.WriteTo(stream);
        Assert.Equal(new byte[] { 3, 4, 5 }, stream.ToArray());
    }

    [Fact]
    public void BadArgumentsAndStatesAreRefused()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => new ByteBuffer(-1));
        Assert.Throws<ArgumentException>(() => new ByteBuffer(Ten, 8, 3));

        var buffer = new ByteBuffer(Ten);
        var target = new byte[4];
        Assert.Throws<ArgumentOutOfRangeException>(() => buffer.Read(target, -1, 2));
        Assert.Throws<ArgumentOutOfRangeException>(() => buffer.Write(Ten, 0, -1));
        Assert.Throws<ArgumentException>(() => buffer.Read(target, 2, 3));

        // Assert.Throws matches the exact type, so a write to a buffer made with false, and a new
        // capacity for one over a given array, must throw a plain Exception.
        Assert.Throws<Exception>(() => new ByteBuffer(Ten, false).Write(Ten, 0, 1));
        Assert.Throws<Exception>(() => buffer.SetCapacity(20));
        var growing = new ByteBuffer();
        growing.Write(Ten, 0, Ten.Length);
        Assert.Throws<ArgumentOutOfRangeException>(() => growing.SetCapacity(5));

        // After Close, reads, writes, seeks and the length all throw.
        buffer.Close();
        Assert.Throws<Exception>(() => buffer.ReadByte());
        Assert.Throws<Exception>(() => buffer.Write(Ten, 0, 1));
        Assert.Throws<Exception>(() => buffer.Seek(0, SeekOrigin.Begin));
        Assert.Throws<Exception>(() => buffer.GetLength());
    }
}
