namespace WinUI.Validation
{
    public static class ValidationHelper
    {
        public static ValidationResult<double> Double(
            string str,
            double? min = default(double?),
            double? max = default(double?),
            bool excludeMin = false,
            bool excludeMax = false)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return new ValidationResult<double> { Status = ValidationStatus.NullValue };
            }

            if (str == "-")
            {
                return new ValidationResult<double> { Status = ValidationStatus.Ok, Result = 0 };
            }

            if (double.TryParse(str, out var result))
            {
                int compareResult;

                if (min != null)
                {
                    compareResult = result.CompareTo(min);
                    if (compareResult == -1 || excludeMin && compareResult == 0)
                    {
                        return new ValidationResult<double> { Result = result, Status = ValidationStatus.Warning };
                    }
                }

                if (max != null)
                {
                    compareResult = result.CompareTo(max);
                    if (compareResult == 1 || excludeMax && compareResult == 0)
                    {
                        return new ValidationResult<double> { Result = result, Status = ValidationStatus.Warning };
                    }
                }

                return new ValidationResult<double> { Result = result, Status = ValidationStatus.Ok };
            }
            return new ValidationResult<double> { Status = ValidationStatus.Error };
        }

        public static ValidationResult<int> Int(
            string str,
            int? min = default(int?),
            int? max = default(int?),
            bool excludeMin = false,
            bool excludeMax = false)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return new ValidationResult<int> { Status = ValidationStatus.NullValue };
            }

            if (str == "-")
            {
                return new ValidationResult<int> { Status = ValidationStatus.Ok, Result = 0 };
            }

            if (int.TryParse(str, out var result))
            {
                int compareResult;

                if (min != null)
                {
                    compareResult = result.CompareTo(min);
                    if (compareResult == -1 || excludeMin && compareResult == 0)
                    {
                        return new ValidationResult<int> { Result = result, Status = ValidationStatus.Warning };
                    }
                }

                if (max != null)
                {
                    compareResult = result.CompareTo(max);
                    if (compareResult == 1 || excludeMax && compareResult == 0)
                    {
                        return new ValidationResult<int> { Result = result, Status = ValidationStatus.Warning };
                    }
                }

                return new ValidationResult<int> { Result = result, Status = ValidationStatus.Ok };
            }

            return new ValidationResult<int> { Status = ValidationStatus.Error };
        }
    }
}
