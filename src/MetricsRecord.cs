// ReSharper disable once CheckNamespace
internal sealed class MetricsRecord
{
    #region Internal Fields
    /// <summary>
    /// Reference kept as given by SetSource; it stays null until set.
    /// </summary>
    private Descriptor source;
    private int index;
    /// <summary>
    /// All five counters are unsigned 32-bit, so each holds 0 to 4294967295; the setters store any
    /// value with no range checks.
    /// </summary>
    private uint countA;
    private uint countB;
    private uint countC;
    private uint countD;
    private uint countE;
    #endregion

    #region Public Constructors

    /// <summary>
    ///     Default Constructor
    /// </summary>
    public MetricsRecord() : base()
    {

    }

    #endregion Public Constructors

    #region Public Methods

    public Descriptor GetSource() =>
        this.source;
    public void SetSource(Descriptor value) =>
        this.source = value;

    public int GetIndex() =>
        this.index;

    public void SetIndex(int value) =>
        this.index = value;

    public uint GetCountA() =>
        this.countA;

    public void SetCountA(uint value) =>
        this.countA = value;

    public uint GetCountB() =>
        this.countB;

    public void SetCountB(uint value) =>
        this.countB = value;

    public uint GetCountC() =>
        this.countC;

    public void SetCountC(uint value) =>
        this.countC = value;

    public uint GetCountD() =>
        this.countD;

    public void SetCountD(uint value) =>
        this.countD = value;

    public uint GetCountE() =>
        this.countE;

    public void SetCountE(uint value) =>
        this.countE = value;

    #endregion Public Methods
}
