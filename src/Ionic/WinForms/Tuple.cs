/*
 * Holds a mutable pair of values of two independent types, which can be read and replaced through
 * First and Second after construction.
 */
namespace Ionic.WinForms
{
    public class Tuple<T1, T2>
    {
        private T1 first;

        private T2 second;

        public Tuple(T1 v1, T2 v2)
        {
            First = v1;
            Second = v2;
        }

        public T1 First
        {
            get { return first; }
            set { first = value; }
        }

        public T2 Second
        {
            get { return second; }
            set { second = value; }
        }
    }
}
