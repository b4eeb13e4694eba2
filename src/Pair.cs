using System;

namespace L3DDateiOrg
{
    /// <summary>
    /// Wertepaar; gleich sind zwei Paare, wenn ihr erster Wert gleich ist
    /// </summary>
    [Serializable]
    public class Pair<T1, T2>
    {
        public T1 first;
        public T2 second;

        /// <summary>
        /// Für den XmlSerializer
        /// </summary>
        public Pair() { }

        public Pair(T1 first, T2 second)
        {
            this.first = first;
            this.second = second;
        }

        // Only first counts, so that a search pattern is found whatever its flag and second may
        // change while the pair is in a HashSet.
        public override bool Equals(object obj)
        {
            Pair<T1, T2> other = obj as Pair<T1, T2>;
            return other != null && Equals(first, other.first);
        }

        public override int GetHashCode()
        {
            return first == null ? 0 : first.GetHashCode();
        }
    }
}
