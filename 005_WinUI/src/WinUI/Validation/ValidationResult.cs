namespace WinUI.Validation
{
    public sealed class ValidationResult<TType>
    {
        public bool HasValue => Status != ValidationStatus.NullValue;

        public TType Result { get; set; }

        public ValidationStatus Status { get; set; }
    }
}
