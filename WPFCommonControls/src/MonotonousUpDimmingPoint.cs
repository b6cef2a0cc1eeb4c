/*
 * Dimming point with integer X and Y that keeps itself strictly between its Pre and Next
 * neighbours on both axes and within 0 to 255, raising PropertyChanged when a value changes.
 * Linking a neighbour pushes the point's own coordinates past it through the X and Y setters, so
 * those setters' rules apply there too. Points order by X and are equal when type, X and Y match.
 */
using System.ComponentModel;

namespace WPFCommonControls
{
    public class MonotonousUpDimmingPoint : IDimmingPoint, INotifyPropertyChanged
    {
        private int _x, _y;
        private IDimmingPoint _pre;
        private IDimmingPoint _next;
        public event PropertyChangedEventHandler PropertyChanged; //PropertyChanged Event implement

        public MonotonousUpDimmingPoint()
        {
            Pre = null;
            Next = null;
        }

        /// <summary>
        /// Copies only X and Y, not the links.
        /// </summary>
        public MonotonousUpDimmingPoint(IDimmingPoint dp) : this(dp.X, dp.Y)
        {
          
        }

        public MonotonousUpDimmingPoint(int x, int y) : this()
        {
            X = x;
            Y = y;
        }

        public IDimmingPoint Pre
        {
            get { return _pre; }
            set
            {
                // Example: linking a Pre at X 100 to a point at X 100 requests X 101, but the X
                // setter ignores that request while Next is null.
                if (value == _pre) return;
                _pre = value;
                if (_pre != null && X - 1 <= _pre.X)
                    X = _pre.X + 1;
                if (_pre != null && Y - 1 <= _pre.Y)
                    Y = _pre.Y + 1;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Uses an exact type check, so instances of derived types never equal this one.
            if (obj.GetType() != typeof (MonotonousUpDimmingPoint)) return false;
            return Equals((MonotonousUpDimmingPoint) obj);
        }

        public IDimmingPoint Next
        {
            get { return _next; }
            set
            {
                if (value == _next) return;
                _next = value;
                if (_next != null && X + 1 >= _next.X)
                    X = _next.X - 1;
                if (_next != null && Y + 1 >= _next.Y)
                    Y = _next.Y - 1;
            }
        }

        public int X
        {
            get { return _x; }
            set
            {
                if (_x == value) return;
                // Example: with Pre.X 10 and Next.X 20, setting 25 stores 19 and setting 5 stores
                // 11.
                if (Pre != null && value - 1 <= Pre.X)
                    value = Pre.X + 1;
                if (Next != null && value + 1 >= Next.X)
                    value = Next.X - 1;
                // Once linked, the X of the last point (Pre only) and of the first point (Next
                // only) never changes; unlinked points are only clamped to 0 to 255.
                if (Next == null && Pre != null)
                    return; //can't make 255
                if (Next != null && Pre == null)
                    return; //can't make 0
                if (value > 255)
                    value = 255;
                if (value < 0)
                    value = 0;
                _x = value;
                OnPropertyChanged("X");
            }
        }

        public int Y
        {
            get { return _y; }
            set
            {
                if (_y == value) return;
                if (Pre != null && value - 1 <= Pre.Y)
                    value = Pre.Y + 1;
                if (Next != null && value + 1 >= Next.Y)
                    value = Next.Y - 1;
                // Unlike X, Y is frozen only for the first point; the last point's Y still moves.
                if (Next != null && Pre == null) return; //can't make 0
                if (value > 255)
                    value = 255;
                if (value < 0)
                    value = 0;
                _y = value;
                OnPropertyChanged("Y");
            }
        }

        //PropertyChanged Event implement
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Orders by X only; AddPoint uses it to find the insert position.
        /// </summary>
        public int CompareTo(IDimmingPoint other)
        {
            return X.CompareTo(other.X);
        }

        public bool Equals(MonotonousUpDimmingPoint other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other._x == _x && other._y == _y;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Derived from the current X and Y, matching the coordinates Equals compares.
                return (_x*397) ^ _y;
            }
        }
    }
}
