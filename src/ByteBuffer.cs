using System;
using System.IO;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
internal sealed class ByteBuffer : IDisposable
{
    #region Internal Fields

    private byte[] data;
    private int origin;
    private int position;
    private int length;
    private int capacity;
    private bool expandable;
    private bool writable;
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
        bool flag = initialCapacity < 0;
        if (flag)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400525319), ln.fbp(400527354));
        }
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
        bool flag = theBytes == null;
        if (flag)
        {
            throw new ArgumentNullException(ln.fbp(400527312), ln.fbp(400525487));
        }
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
        bool flag = theBytes == null;
        if (flag)
        {
            throw new ArgumentNullException(ln.fbp(400527303), ln.fbp(400525487));
        }
        bool flag2 = index < 0;
        if (flag2)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527290), ln.fbp(400525448));
        }
        bool flag3 = count < 0;
        if (flag3)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527281), ln.fbp(400525448));
        }
        bool flag4 = theBytes.Length - index < count;
        if (flag4)
        {
            throw new ArgumentException(ln.fbp(400525718));
        }
        this.data = theBytes;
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

    protected void DisposeResources(bool disposing)
    {
        bool flag = this.isDisposed;
        if (!flag)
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

    private bool EnsureCapacity(int value)
    {
        bool flag = value < 0;
        if (flag)
        {
            throw new IOException(ln.fbp(400527268));
        }
        bool flag2 = value > this.capacity;
        bool result;
        if (flag2)
        {
            int num2 = value;
            bool flag3 = num2 < 256;
            if (flag3)
            {
                num2 = 256;
            }
            bool flag4 = num2 < this.capacity * 2;
            if (flag4)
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
        bool flag = !this.exposable;
        if (flag)
        {
            throw new UnauthorizedAccessException(ln.fbp(400527242));
        }
        return this.data;
    }

    internal byte[] GetRawBuffer()
    {
        return this.data;
    }

    internal void GetBounds(out int start, out int end)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        start = this.origin;
        end = this.length;
    }
    internal int GetPosition()
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.position;
    }

    internal int ReadInt32()
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        int num;
        this.position = (num = this.position + 4);
        bool flag2 = num > this.length;
        if (flag2)
        {
            this.position = this.length;
            throw new Exception(ln.fbp(400527179));
        }
        return (int)(this.data[num - 4] | this.data[num - 3] << 8 | this.data[num - 2] << 16 | this.data[num - 1] << 24);
    }

    internal int SkipBytes(int count)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        int num2 = this.length - this.position;
        bool flag2 = num2 > count;
        if (flag2)
        {
            num2 = count;
        }
        bool flag3 = num2 < 0;
        if (flag3)
        {
            num2 = 0;
        }
        this.position += num2;
        return num2;
    }

    public int GetRemainingCapacity()
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.capacity - this.origin;
    }

    public void SetCapacity(int value)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = value != this.capacity;
        if (flag2)
        {
            bool flag3 = !this.expandable;
            if (flag3)
            {
                throw new Exception(ln.fbp(400527158));
            }
            bool flag4 = value < this.length;
            if (flag4)
            {
                throw new ArgumentOutOfRangeException(ln.fbp(400527126), ln.fbp(400527117));
            }
            bool flag5 = value > 0;
            if (flag5)
            {
                byte[] array = new byte[value];
                bool flag6 = this.length > 0;
                if (flag6)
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
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.length - this.origin;
    }

    public long GetRelativePosition()
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        return this.position - this.origin;
    }

    public void SetPosition(long value)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = value < 0L;
        if (flag2)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527076), ln.fbp(400525448));
        }
        bool flag3 = value > int.MaxValue;
        if (flag3)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527067), ln.fbp(400527054));
        }
        this.position = this.origin + (int)value;
    }

    public int Read([In, Out] byte[] buffer, int offset, int count)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = buffer == null;
        if (flag2)
        {
            throw new ArgumentNullException(ln.fbp(400527015), ln.fbp(400525487));
        }
        bool flag3 = offset < 0;
        if (flag3)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400527002), ln.fbp(400525448));
        }
        bool flag4 = count < 0;
        if (flag4)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526993), ln.fbp(400525448));
        }
        bool flag5 = buffer.Length - offset < count;
        if (flag5)
        {
            throw new ArgumentException(ln.fbp(400525718));
        }
        int num = this.length - this.position;
        bool flag6 = num > count;
        if (flag6)
        {
            num = count;
        }
        bool flag7 = num <= 0;
        int result;
        if (flag7)
        {
            result = 0;
        }
        else
        {
            bool flag8 = num <= 8;
            if (flag8)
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
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = this.position >= this.length;
        int result;
        if (flag2)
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

    public long Seek(long offset, SeekOrigin seekOrigin)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = offset > 2147483647L;
        if (flag2)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526980), ln.fbp(400527054));
        }
        switch (seekOrigin)
        {
            case SeekOrigin.Begin:
                bool flag3 = offset < 0L;
                if (flag3)
                {
                    throw new IOException(ln.fbp(400526971));
                }
                this.position = this.origin + (int)offset;
                break;
            case SeekOrigin.Current:
                bool flag4 = offset + this.position < this.origin;
                if (flag4)
                {
                    throw new IOException(ln.fbp(400526971));
                }
                this.position += (int)offset;
                break;
            case SeekOrigin.End:
                bool flag5 = this.length + offset < this.origin;
                if (flag5)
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

    public void SetLength(long value)
    {
        bool flag = !this.writable;
        if (flag)
        {
            throw new Exception(ln.fbp(400526908));
        }
        bool flag2 = value > 2147483647L;
        if (flag2)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526884), ln.fbp(400527054));
        }
        bool flag3 = value < 0L || value > (long)(2147483647 - this.origin);
        if (flag3)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526875), ln.fbp(400527054));
        }
        int num2 = this.origin + (int)value;
        bool flag4 = this.EnsureCapacity(num2);
        if (!flag4 && num2 > this.length)
        {
            Array.Clear(this.data, this.length, num2 - this.length);
        }
        this.length = num2;
        bool flag5 = this.position > num2;
        if (flag5)
        {
            this.position = num2;
        }
    }

    public byte[] ToArray()
    {
        byte[] array = new byte[this.length - this.origin];
        Buffer.BlockCopy(this.data, this.origin, array, 0, this.length - this.origin);
        return array;
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = !this.writable;
        if (flag2)
        {
            throw new Exception(ln.fbp(400526908));
        }
        bool flag3 = buffer == null;
        if (flag3)
        {
            throw new ArgumentNullException(ln.fbp(400526862), ln.fbp(400525487));
        }
        bool flag4 = offset < 0;
        if (flag4)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526853), ln.fbp(400525448));
        }
        bool flag5 = count < 0;
        if (flag5)
        {
            throw new ArgumentOutOfRangeException(ln.fbp(400526840), ln.fbp(400525448));
        }
        bool flag6 = buffer.Length - offset < count;
        if (flag6)
        {
            throw new ArgumentException(ln.fbp(400525718));
        }
        int num = this.position + count;
        bool flag7 = num < 0;
        if (flag7)
        {
            throw new IOException(ln.fbp(400527268));
        }
        bool flag8 = num > this.length;
        if (flag8)
        {
            bool flag9 = this.position > this.length;
            bool flag10 = num > this.capacity;
            if (flag10)
            {
                bool flag11 = this.EnsureCapacity(num);
                if (flag11)
                {
                    flag9 = false;
                }
            }
            bool flag12 = flag9;
            if (flag12)
            {
                Array.Clear(this.data, this.length, num - this.length);
            }
            this.length = num;
        }
        bool flag13 = count <= 8;
        if (flag13)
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
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = !this.writable;
        if (flag2)
        {
            throw new Exception(ln.fbp(400526908));
        }
        bool flag3 = this.position >= this.length;
        if (flag3)
        {
            int num = this.position + 1;
            bool flag4 = this.position > this.length;
            bool flag5 = num >= this.capacity;
            if (flag5)
            {
                bool flag6 = this.EnsureCapacity(num);
                if (flag6)
                {
                    flag4 = false;
                }
            }
            bool flag7 = flag4;
            if (flag7)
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
    public void WriteTo(Stream stream)
    {
        bool flag = !this.isOpen;
        if (flag)
        {
            throw new Exception(ln.fbp(400527203));
        }
        bool flag2 = stream == null;
        if (flag2)
        {
            throw new ArgumentNullException(ln.fbp(400526831), ln.fbp(400526818));
        }
        stream.Write(this.data, this.origin, this.length - this.origin);
    }

    #endregion Methods
}
