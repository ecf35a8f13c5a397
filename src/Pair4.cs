/*
 * Holds two immutable values and gives the pair value semantics: Equals and GetHashCode both go
 * through the default equality comparers of the two type arguments, so equal pairs hash alike and
 * can serve as dictionary keys.
 */
using System;
using System.Diagnostics;
using System.Text;

sealed class Pair4<T0, T1> {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T0 first;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T1 second;
	[DebuggerHidden]
	public Pair4(T0 first, T1 second) {
		this.first = first;
		this.second = second;
	}
	public T0 GetFirst() {
		return first;
	}
	public T1 GetSecond() {
		return second;
	}
	[DebuggerHidden]
	public override string ToString() {
		// Null members append nothing, so a pair of null and 2 prints as "<, 2>".
		var stringBuilder = new StringBuilder("<");
		stringBuilder.Append(first);
		stringBuilder.Append(", ");
		stringBuilder.Append(second);
		stringBuilder.Append(">");
		return stringBuilder.ToString();
	}
	[DebuggerHidden]
	public override bool Equals(object obj) {
		// A null argument or an object of any other type fails the cast and yields false.
		var other = obj as Pair4<T0, T1>;
		return other != null &&
			   System.Collections.Generic.EqualityComparer<T0>.Default.Equals(first, other.first) &&
			   System.Collections.Generic.EqualityComparer<T1>.Default.Equals(second, other.second);
	}
	[DebuggerHidden]
	public override int GetHashCode() {
		int hcode = 742097600;
		hcode = (-1521134295) * hcode + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(first);
		hcode = (-1521134295) * hcode + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(second);
		return hcode;
	}
}
