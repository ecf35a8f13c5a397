/*
 * Pairs a value with a function that turns it into display text. ToString shows that text, while
 * the explicit cast back to T0 returns the stored value.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class LabeledValue<T0>
{
    public LabeledValue()
    {
    }
    /// <summary>
    /// With a string label, the formatter is a closure that ignores the value and returns that
    /// label, so ToString stays the same even after SetValue.
    /// </summary>
    public LabeledValue(T0 b, string l)
    {
        Func<T0, string> toString;
        LabeledValue<T0>.LabelClosure closure = new LabeledValue<T0>.LabelClosure();
        closure.label = l;
        toString = null;
        this.SetValue(b);
        bool flag = toString == null;
        if (flag)
        {
            toString = new Func<T0, string>(closure.FormatLabel);
        }
        this.SetFormatter(toString);
    }
    public LabeledValue(T0 b, Func<T0, string> l)
    {
        this.SetValue(b);
        this.SetFormatter(l);
    }
    internal T0 GetValue()
    {
        T0 result = this.value;
        return result;
    }
    internal void SetValue(T0 b)
    {
        this.value = b;
    }
    internal Func<T0, string> GetFormatter()
    {
        Func<T0, string> result = this.formatter;
        return result;
    }
    internal void SetFormatter(Func<T0, string> b)
    {
        this.formatter = b;
    }
    /// <summary>
    /// Calls the formatter with the current value. A formatter left null by the parameterless
    /// constructor makes this throw.
    /// </summary>
    public override string ToString()
    {
        string result = this.GetFormatter()(this.GetValue());
        return result;
    }
    /// <summary>
    /// Reads the stored value, so casting a null instance throws.
    /// </summary>
    public static explicit operator T0(LabeledValue<T0> b)
    {
        T0 result = b.GetValue();
        return result;
    }
    private T0 value;
    private Func<T0, string> formatter;
    private sealed class LabelClosure
    {
        public LabelClosure()
        {
        }
        public string FormatLabel(T0 b)
        {
            string result = this.label;
            return result;
        }
        public string label;
    }
}
