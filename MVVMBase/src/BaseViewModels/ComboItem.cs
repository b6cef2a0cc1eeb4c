/*
 * Pairs a value with a display name, comparing items by both.
 */
using System;


namespace MVVMBase.BaseViewModels
{
public class ComboItem<T,V> : IEquatable<T>, IEquatable<ComboItem<T,V>>
{
    #region IEquatable
    public T Item { get; set; }
    public V Name { get; set; }
    public bool Equals(T other) { return Item.Equals(other); }
    /// <summary>
    /// Null other yields false; both Item and Name must match.
    /// </summary>
    public bool Equals(ComboItem<T, V> other) { return (other != null && Item.Equals(other.Item) && Name.Equals(other.Name)); }
    #endregion
}

}
