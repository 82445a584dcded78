namespace Zenvodor.Utilities
{
   /// <summary>
   /// Builds a hash code from a chain of values: <c>HashCode.Start.Hash(a).Hash(b)</c>, converting
   /// to <see cref="int"/>.
   /// </summary>
   public struct HashCode
   {
      private readonly int value;

      private HashCode(int value)
      {
         this.value = value;
      }

      /// <summary>
      /// Gets the starting point of a chain.
      /// </summary>
      public static HashCode Start
      {
         get { return new HashCode(17); }
      }

      /// <summary>
      /// Adds a value to the hash; a null value counts as zero.
      /// </summary>
      public HashCode Hash<T>(T obj)
      {
         int h = obj == null ? 0 : obj.GetHashCode();
         return new HashCode(unchecked(this.value * 31 + h));
      }

      public static implicit operator int(HashCode hashCode)
      {
         return hashCode.value;
      }

      public override int GetHashCode()
      {
         return this.value;
      }
   }
}
