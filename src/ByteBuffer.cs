/*
 * Keeps bytes in memory behind a stream-like read, write and seek interface. Data sits in one
 * array, with origin marking where the visible content starts and position and length kept as
 * absolute indexes into that array, so relative values are formed by subtracting origin. Only the
 * capacity constructor makes an expandable buffer; EnsureCapacity and SetCapacity grow it by
 * copying into a new array, and unused gaps are zeroed before they become readable. Close marks
 * the buffer closed and read-only, after which most members throw.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
internal sealed class ByteBuffer : IDisposable
{
    #region Internal Fields

    /// <summary>
    /// Backing store; callers that passed an array to a constructor share it, so writes show up in
    /// their array.
    /// </summary>
    private byte[] data;
    /// <summary>
    /// Index where readable content starts; position and length never go below it through Seek or
    /// SetLength.
    /// </summary>
    private int origin;
    /// <summary>
    /// Absolute index of the next read or write; it may lie past length after SetPosition or Seek.
    /// </summary>
    private int position;
    /// <summary>
    /// Absolute end index of the content, not a count: with origin 10 and 20 bytes, length is 30.
    /// </summary>
    private int length;
    private int capacity;
    /// <summary>
    /// True only when built through the capacity constructor; Close clears it.
    /// </summary>
    private bool expandable;
    private bool writable;
    /// <summary>
    /// Controls whether GetBuffer hands out the array; false for the byte-array constructors unless
    /// publiclyVisible is passed.
    /// </summary>
    private bool exposable;
    private bool isOpen;
    private bool isDisposed;

    #endregion Internal Fields

    # region Public Constructors
    /// <summary>
    ///     Default conscructor
    /// </summary>
    public ByteBuffer() : this(0)
    {

    }
    /// <summary>
    ///     Primary constructor
    /// </summary>
    /// <param name="initialCapacity">Initial capacity</param>
    public ByteBuffer(int initialCapacity)
    {
        if (initialCapacity < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400525319), ln.fbp(400527354));
        }
        // A capacity of 0 gives an empty array, and the first write grows it to at least 256
        // bytes.
        this.data = new byte[initialCapacity];
        this.capacity = initialCapacity;
        this.expandable = true;
        this.writable = true;
        this.exposable = true;
        this.origin = 0;
        this.isOpen = true;
    }
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="theBytes">Bytes</param>
    public ByteBuffer(byte[] theBytes) : this(theBytes, true)
    {

    }
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="theBytes">Bytes</param>
    /// <param name="isWritable">Bool</param>
    public ByteBuffer(byte[] theBytes, bool isWritable)
    {
        if (theBytes == null)
        {
            throw new ArgumentNullException(ln.fbp(400527312), ln.fbp(400525487));
        }
        // Wraps the given array without copying it; expandable stays false, so writes past its end
        // throw when capacity must grow.
        this.data = theBytes;
        this.length = (this.capacity = theBytes.Length);
        this.writable = isWritable;
        this.exposable = false;
        this.origin = 0;
        this.isOpen = true;
    }
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="index">index</param>
    /// <param name="count">count</param>
    public ByteBuffer(byte[] theBytes, int index, int count) : this(theBytes, index, count, true, false)
    {

    }
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="index">index</param>
    /// <param name="count">count</param>
    /// <param name="isWritable">isWritable</param>
    public ByteBuffer(byte[] theBytes, int index, int count, bool isWritable) : this(theBytes, index, count, isWritable, false)
    {

    }
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="index">index</param>
    /// <param name="count">count</param>
    /// <param name="isWritable">isWritable</param>
    /// <param name="publiclyVisible">publiclyVisible</param>
    public ByteBuffer(byte[] theBytes, int index, int count, bool isWritable, bool publiclyVisible)
    {
        if (theBytes == null)
        {
            throw new ArgumentNullException(ln.fbp(400527303), ln.fbp(400525487));
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527290), ln.fbp(400525448));
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527281), ln.fbp(400525448));
        }
        // Example: a 100-byte array with index 90 allows a count of 10 at most.
        if (theBytes.Length - index < count)
        {
            throw new ArgumentException(ln.fbp(400525718));
        }
        this.data = theBytes;
        // Both position and origin start at index, and length and capacity become index plus
        // count, so the window's end is fixed.
        this.origin = (this.position = index);
        this.length = (this.capacity = index + count);
        this.writable = isWritable;
        this.exposable = publiclyVisible;
        this.expandable = false;
        this.isOpen = true;
    }

    #endregion Public Constructors
    #region Public Properties
    public bool CanRead() =>
        this.isOpen;
    public bool CanSeek() =>
        this.isOpen;

    public bool CanWrite() =>
        this.writable;
    public void Close()
    {
        this.DisposeResources(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        this.Close();
    }

    /// <summary>
    /// Runs at most once because of isDisposed; it marks the buffer closed and read-only but keeps
    /// the array, so ToArray and GetRawBuffer still work after Close.
    /// </summary>
    protected void DisposeResources(bool disposing)
    {
        if (!this.isDisposed)
        {
            if (disposing)
            {
                this.isOpen = false;
                this.writable = false;
                this.expandable = false;
            }
            this.isDisposed = true;
        }
    }

    #endregion Public Properties

    #region Methods

    /// <summary>
    /// Grows to the largest of the requested size, 256 and double the current capacity, and returns
    /// true only when it grew. Example: capacity 100 and value 150 give 256; capacity 300 and value
    /// 350 give 600. Growth goes through SetCapacity, so a non-expandable buffer throws here.
    /// </summary>
    private bool EnsureCapacity(int value)
    {
        // A negative value comes from an int that overflowed when a caller added position and
        // count.
        if (value < 0)
        {
            throw new IOException(ln.fbp(400527268));
        }
        bool result;
        if (value > this.capacity)
        {
            int num2 = value;
            if (num2 < 256)
            {
                num2 = 256;
            }
            if (num2 < this.capacity * 2)
            {
                num2 = this.capacity * 2;
            }
            this.SetCapacity(num2);
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    public void Flush()
    {
    }

    public byte[] GetBuffer()
    {
        if (!this.exposable)
        {
            throw new UnauthorizedAccessException(ln.fbp(400527242));
        }
        return this.data;
    }

    /// <summary>
    /// Returns the array with no exposable or open check, unlike GetBuffer.
    /// </summary>
    internal byte[] GetRawBuffer()
    {
        return this.data;
    }

    /// <summary>
    /// Both bounds are absolute array indexes: start is origin, end is length.
    /// </summary>
    internal void GetBounds(out int start, out int end)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        start = this.origin;
        end = this.length;
    }
    internal int GetPosition()
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.position;
    }

    internal int ReadInt32()
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        int num;
        // Advances first, then checks the end; on overrun position is left at length before the
        // throw.
        this.position = (num = this.position + 4);
        if (num > this.length)
        {
            this.position = this.length;
            throw new Exception(ln.fbp(400527179));
        }
        // Little-endian: the bytes 01 02 00 00 give 0x0201, which is 513.
        return this.data[num - 4] | this.data[num - 3] << 8 | this.data[num - 2] << 16 | this.data[num - 1] << 24;
    }

    /// <summary>
    /// Moves by count but never past length or backwards; returns the number actually skipped,
    /// which is 0 when position is already at or beyond length or count is negative.
    /// </summary>
    internal int SkipBytes(int count)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        int num2 = this.length - this.position;
        if (num2 > count)
        {
            num2 = count;
        }
        if (num2 < 0)
        {
            num2 = 0;
        }
        this.position += num2;
        return num2;
    }

    /// <summary>
    /// Computed as capacity minus origin, which ignores position and length.
    /// </summary>
    public int GetRemainingCapacity()
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.capacity - this.origin;
    }

    /// <summary>
    /// Copies the first length bytes from index 0 into a fresh array, so content before origin is
    /// kept too; a value of 0 sets the array to null. Throws on a non-expandable buffer or a value
    /// below length.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (value != this.capacity)
        {
            if (!this.expandable)
            {
                throw new Exception(ln.fbp(400527158));
            }
            if (value < this.length)
            {
                throw new ArgumentOutOfRangeException(ln.fbp(400527126), ln.fbp(400527117));
            }
            if (value > 0)
            {
                byte[] array = new byte[value];
                if (this.length > 0)
                {
                    Buffer.BlockCopy(this.data, 0, array, 0, this.length);
                }
                this.data = array;
            }
            else
            {
                this.data = null;
            }
            this.capacity = value;
        }
    }

    public long GetLength()
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        // Content size relative to origin, for example 30 minus 10 gives 20.
        return this.length - this.origin;
    }

    public long GetRelativePosition()
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.position - this.origin;
    }

    /// <summary>
    /// There is no check against length, so position can be set past the end; a later write zeroes
    /// the gap.
    /// </summary>
    public void SetPosition(long value)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (value < 0L)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527076), ln.fbp(400525448));
        }
        if (value > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527067), ln.fbp(400527054));
        }
        this.position = this.origin + (int)value;
    }

    /// <summary>
    /// Copies at most the bytes between position and length and returns that count, which is 0 at
    /// or past the end.
    /// </summary>
    public int Read([In, Out] byte[] buffer, int offset, int count)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (buffer == null)
        {
            throw new ArgumentNullException(ln.fbp(400527015), ln.fbp(400525487));
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527002), ln.fbp(400525448));
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526993), ln.fbp(400525448));
        }
        if (buffer.Length - offset < count)
        {
            throw new ArgumentException(ln.fbp(400525718));
        }
        int num = this.length - this.position;
        if (num > count)
        {
            num = count;
        }
        int result;
        if (num <= 0)
        {
            result = 0;
        }
        else
        {
            // Up to 8 bytes are copied by a loop that runs from the last byte to the first; larger
            // reads use Buffer.BlockCopy.
            if (num <= 8)
            {
                int num2 = num;
                while (--num2 >= 0)
                {
                    buffer[offset + num2] = this.data[this.position + num2];
                }
            }
            else
            {
                Buffer.BlockCopy(this.data, this.position, buffer, offset, num);
            }
            this.position += num;
            result = num;
        }
        return result;
    }

    public int ReadByte()
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        int result;
        if (this.position >= this.length)
        {
            result = -1;
        }
        else
        {
            byte[] array = this.data;
            int num;
            this.position = (num = this.position) + 1;
            result = array[num];
        }
        return result;
    }

    /// <summary>
    /// Begin counts from origin, Current from position and End from length; the returned value is
    /// the absolute index, not relative to origin.
    /// </summary>
    public long Seek(long offset, SeekOrigin seekOrigin)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (offset > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526980), ln.fbp(400527054));
        }
        switch (seekOrigin)
        {
            case SeekOrigin.Begin:
                if (offset < 0L)
                {
                    throw new IOException(ln.fbp(400526971));
                }
                this.position = this.origin + (int)offset;
                break;
            case SeekOrigin.Current:
                // Rejects only results below origin; a result past length is allowed.
                if (offset + this.position < this.origin)
                {
                    throw new IOException(ln.fbp(400526971));
                }
                this.position += (int)offset;
                break;
            case SeekOrigin.End:
                if (this.length + offset < this.origin)
                {
                    throw new IOException(ln.fbp(400526971));
                }
                this.position = this.length + (int)offset;
                break;
            default:
                throw new ArgumentException(ln.fbp(400526943));
        }
        return this.position;
    }

    /// <summary>
    /// Checks writable but not isOpen; a closed buffer still fails here because Close clears
    /// writable.
    /// </summary>
    public void SetLength(long value)
    {
        if (!this.writable)
        {
            throw new Exception(ln.fbp(400526908));
        }
        if (value > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526884), ln.fbp(400527054));
        }
        if (value < 0L || value > int.MaxValue - this.origin)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526875), ln.fbp(400527054));
        }
        // Example: origin 10 and value 20 give an absolute end of 30.
        int num2 = this.origin + (int)value;
        // When the array was not replaced, bytes between the old and new end may hold stale data,
        // so they are zeroed; a grown array is already zero-filled.
        if (!this.EnsureCapacity(num2) && num2 > this.length)
        {
            Array.Clear(this.data, this.length, num2 - this.length);
        }
        this.length = num2;
        // Position is pulled back so it never sits past a shortened end.
        if (this.position > num2)
        {
            this.position = num2;
        }
    }

    /// <summary>
    /// Copies the content from origin to length into a new array and works even after Close.
    /// </summary>
    public byte[] ToArray()
    {
        byte[] array = new byte[this.length - this.origin];
        Buffer.BlockCopy(this.data, this.origin, array, 0, this.length - this.origin);
        return array;
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (!this.writable)
        {
            throw new Exception(ln.fbp(400526908));
        }
        if (buffer == null)
        {
            throw new ArgumentNullException(ln.fbp(400526862), ln.fbp(400525487));
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526853), ln.fbp(400525448));
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526840), ln.fbp(400525448));
        }
        if (buffer.Length - offset < count)
        {
            throw new ArgumentException(ln.fbp(400525718));
        }
        // Absolute end index after the write; it turns negative when position plus count overflows
        // int.
        int num = this.position + count;
        if (num < 0)
        {
            throw new IOException(ln.fbp(400527268));
        }
        if (num > this.length)
        {
            // A gap exists when position was moved past length; it is zeroed so no stale bytes
            // become readable.
            bool clearGap = this.position > this.length;
            if (num > this.capacity)
            {
                // Growing gives a new zero-filled array, so the clear is skipped.
                if (this.EnsureCapacity(num))
                {
                    clearGap = false;
                }
            }
            if (clearGap)
            {
                Array.Clear(this.data, this.length, num - this.length);
            }
            this.length = num;
        }
        // Small writes use the same back-to-front byte loop as Read; larger ones use
        // Buffer.BlockCopy.
        if (count <= 8)
        {
            int num2 = count;
            while (--num2 >= 0)
            {
                this.data[this.position + num2] = buffer[offset + num2];
            }
        }
        else
        {
            Buffer.BlockCopy(buffer, offset, this.data, this.position, count);
        }
        this.position = num;
    }

    public void WriteByte(byte value)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (!this.writable)
        {
            throw new Exception(ln.fbp(400526908));
        }
        if (this.position >= this.length)
        {
            int num = this.position + 1;
            // Clearing stops at position, because the byte at position is written just below.
            bool clearGap = this.position > this.length;
            // When num equals capacity EnsureCapacity returns false without growing, so the gap is
            // still cleared.
            if (num >= this.capacity)
            {
                if (this.EnsureCapacity(num))
                {
                    clearGap = false;
                }
            }
            if (clearGap)
            {
                Array.Clear(this.data, this.length, this.position - this.length);
            }
            this.length = num;
        }
        byte[] array = this.data;
        int num2;
        this.position = (num2 = this.position) + 1;
        array[num2] = value;
    }
    /// <summary>
    /// Writes only the content from origin to length; bytes before origin and past length are left
    /// out.
    /// </summary>
    public void WriteTo(Stream stream)
    {
        if (!this.isOpen)
        {
            throw new Exception(ln.fbp(400527203));
        }
        if (stream == null)
        {
            throw new ArgumentNullException(ln.fbp(400526831), ln.fbp(400526818));
        }
        stream.Write(this.data, this.origin, this.length - this.origin);
    }

    #endregion Methods
}
