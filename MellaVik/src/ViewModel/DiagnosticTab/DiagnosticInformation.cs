/*
 * Plain description/value pair. The diagnostic tab finds its rows by Description and overwrites
 * Value in place; the pair raises no change notification of its own.
 */
using System.Windows;

namespace MellaVik.ViewModel.DiagnosticTab
{
    public class DiagnosticInformation
    {
        public string Description { get; set; }
        public string Value { get; set; }
        public DiagnosticInformation(string description, string value)
        {
            Description = description;
            Value = value;
        }
    }
}
