namespace Welbeza.ALSandbox
{
    /// <summary>
    /// One problem found while validating a budget/forecast reallocation sandbox.
    /// </summary>
    public class BFRValidateError
    {
        public string ErrorMessage { get; set; }

        public int LineNumber { get; set; }

        public int LinePosition { get; set; }
    }
}
