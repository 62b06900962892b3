using System;
using System.Collections.Generic;

namespace WinUI.Validation
{
    public struct AnalysisValue<T>
    {
        private readonly bool isNull;
        private readonly T value;

        public AnalysisValue(string value)
        {
            isNull = string.IsNullOrWhiteSpace(value) || value.Trim() == "-";
            if (isNull)
            {
                this.value = default(T);
                return;
            }

            try
            {
                this.value = (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException)
            {
                this.value = default(T);
                isNull = true;
            }
        }

        public T Value => value;

        public bool Less(T otherValue)
        {
            if (isNull)
            {
                return false;
            }

            return Comparer<T>.Default.Compare(Value, otherValue) < 0;
        }

        public bool LessOrEq(T otherValue)
        {
            if (isNull)
            {
                return false;
            }

            return Comparer<T>.Default.Compare(Value, otherValue) <= 0;
        }

        public bool Greater(T otherValue)
        {
            if (isNull)
            {
                return false;
            }

            return Comparer<T>.Default.Compare(Value, otherValue) > 0;
        }

        public bool GreaterOrEq(T otherValue)
        {
            if (isNull)
            {
                return false;
            }

            return Comparer<T>.Default.Compare(Value, otherValue) >= 0;
        }
    }
}
