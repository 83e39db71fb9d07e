/*
 * Keeps an integer between zero and MaxValue and remembers the value before the last write. Every
 * write goes through SetValue, which clamps the value, stores the old one and notifies
 * subscribers, even when the value is unchanged.
 */
using System;

namespace EvtaRio.Library
{
    public class BaseMinMaxValue
    {
        public BaseMinMaxValue(int pInitialValue) : this(pInitialValue, pInitialValue)
        {
        }

        public BaseMinMaxValue(int pValue, int pMaxValue)
        {
            // MaxValue must be set before SetValue, because Clamp reads it.
            MaxValue = pMaxValue;

            SetValue(pValue);
        }

        public int PreviousValue { get; private set; }
        public int Value { get; private set; }
        public int MaxValue { get; protected set; }

        private event Action<BaseMinMaxValue> _valueChangedCallback;

        public event Action<BaseMinMaxValue> ValueChangedCallback
        {
            add
            {
                // Removing the handler first means one added twice still runs once per change.
                _valueChangedCallback -= value;
                _valueChangedCallback += value;
            }
            remove => _valueChangedCallback -= value;
        }

        public virtual void ChangeValue(int pValue)
        {
            // Once the value hits zero, deltas are ignored, so only Refill or SetValue can raise
            // it again.
            if (IsOverThanZero())
            {
                var value = Value + pValue;

                SetValue(value);
            }
        }

        public bool IsOverThanZero()
        {
            return Value > 0;
        }

        public void Refill()
        {
            SetValue(MaxValue);
        }

        public void SetValue(int pValue)
        {
            var value = Clamp(pValue);

            PreviousValue = Value;
            Value = value;

            _valueChangedCallback?.Invoke(this);
        }

        private int Clamp(int pValue)
        {
            // With MaxValue 100, 120 becomes 100 and -5 becomes 0.
            if (pValue <= 0)
            {
                pValue = 0;
            }

            if (pValue >= MaxValue)
            {
                pValue = MaxValue;
            }

            return pValue;
        }
    }
}
