using System.ComponentModel;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// An implementation of PropertyChangedEventArgs that also carries the old and the new value of the property.
        /// </summary>
        public class CustomPropertyChangedEventArgs : PropertyChangedEventArgs
        {
            /// <summary>
            /// Both values are boxed objects. Listeners must cast them back to the property's own
            /// type.
            /// </summary>
            object m_oldValue;
            object m_newValue;

            public object OldValue
            {
                get { return m_oldValue; }
            }

            public object NewValue
            {
                get { return m_newValue; }
            }

            /// <summary>
            /// propertyName goes to the base class, so plain PropertyChanged handlers still see the
            /// name.
            /// </summary>
            public CustomPropertyChangedEventArgs(string propertyName,
                object oldValue, object newValue)
                : base(propertyName)
            {
                m_oldValue = oldValue;
                m_newValue = newValue;
            }
        }
    }
}
