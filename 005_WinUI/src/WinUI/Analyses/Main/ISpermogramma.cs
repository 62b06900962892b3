/*
 * Defines a contract made of readable and writable text properties, a hook that receives an
 * AnalysisViewModel, and a validation call that returns a set of strings.
 */
using System.Collections.Generic;

namespace WinUI.Analyses.Main
{
    public interface ISpermogramma
    {
        /// <summary>
        /// Every property is typed as string, so implementers must do any parsing or range checks
        /// themselves.
        /// </summary>
        string FastForwardMove { get; set; }
        string GolovkaDefects { get; set; }
        string HvostDefects { get; set; }
        string MiddlePartDefects { get; set; }
        string MixedPatology { get; set; }
        string NotForwardMove { get; set; }
        string Obiem { get; set; }
        string SlowForwardMove { get; set; }
        string SpermCountInOne { get; set; }
        string Agglutina { get; set; }
        string Agrega { get; set; }
        string Consistence { get; set; }
        string Epiteali { get; set; }
        string Eritro { get; set; }
        string Jiznesposob { get; set; }
        string Leiko { get; set; }
        string Lipoidi { get; set; }
        string NezrelieKletki { get; set; }
        string NormalForms { get; set; }
        string NotSpermoMove { get; set; }
        string PatologyForms { get; set; }
        string Ph { get; set; }
        string ProgressMovement { get; set; }
        string Razjijenie { get; set; }
        string SpermCountAll { get; set; }
        string VneshniyVid { get; set; }

        void AfterInit(AnalysisViewModel model);

        /// <summary>
        /// Results come back as a HashSet, so each string appears at most once however many times
        /// it is added.
        /// </summary>
        HashSet<string> ForceValidate();
    }
}
