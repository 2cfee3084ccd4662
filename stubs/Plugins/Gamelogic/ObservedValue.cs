// Stand-in for Gamelogic Extensions' ObservedValue<T>: a value that raises OnValueChange whenever it is
// set to something different; SetSilently changes it without raising the event.
using System;
using System.Collections.Generic;

namespace Gamelogic.Extensions
{
    public class ObservedValue<T>
    {
        private T currentValue;

        public event Action OnValueChange;

        public ObservedValue(T initialValue)
        {
            currentValue = initialValue;
        }

        public T Value
        {
            get { return currentValue; }
            set
            {
                if (!EqualityComparer<T>.Default.Equals(currentValue, value))
                {
                    currentValue = value;
                    if (OnValueChange != null)
                    {
                        OnValueChange();
                    }
                }
            }
        }

        public void SetSilently(T value)
        {
            currentValue = value;
        }
    }
}
