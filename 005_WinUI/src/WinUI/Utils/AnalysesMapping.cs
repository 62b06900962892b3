/*
 * Resolves an AnalysisType to its model class and to a factory for its view. Both methods fall
 * back to lookup tables. Spermogramma and Bio have two versions each, so a switch compares the
 * given date with a cutoff in AnalysisVersions for them. Both methods use the same comparison, so
 * the model and the view chosen for the same arguments always belong to the same version.
 */
namespace WinUI.Utils {
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;

    using Analyses.Additional;
    using Analyses.Main;
    using Analyses.Special;

    using Dal.Enums;

    using Reports;

    using Views.Additional;
    using Views.Main;
    using Views.Special;

    public static class Mappings {
        #region Fields

        /// <summary>
        /// Model classes for the types that have only one version. A type missing from this table
        /// makes GetAnalysisType throw KeyNotFoundException from the indexer.
        /// </summary>
        private static readonly Dictionary<AnalysisType, Type> analysisTypeMap = new Dictionary<AnalysisType, Type> {
            {AnalysisType.Akro, typeof(Akro)},
            {AnalysisType.Bio, typeof(Bio)},
            {AnalysisType.Dnk, typeof(Dnk)},
            {AnalysisType.Gistoni, typeof(Gistoni)},
            {AnalysisType.Leiko, typeof(Leiko)},
            {AnalysisType.Mar, typeof(Mar)},
            {AnalysisType.ProbnayaOtmivka, typeof(ProbnayaOtmivka)},
            {AnalysisType.Ros, typeof(Ros)},
            {AnalysisType.Secret, typeof(Secret)},
            {AnalysisType.Uretrit, typeof(Uretrit)}
        };

        /// <summary>
        /// Stores factories rather than instances, so each call of a returned delegate builds a new
        /// control and no single control instance is handed out twice.
        /// </summary>
        private static readonly Dictionary<AnalysisType, Func<UserControl>> analysisTypeUserControlMap =
            new Dictionary<AnalysisType, Func<UserControl>> {
                {AnalysisType.Akro, () => new AkroView()},
                {AnalysisType.Bio, () => new BioView()},
                {AnalysisType.Dnk, () => new DnkView()},
                {AnalysisType.Gistoni, () => new GistoniView()},
                {AnalysisType.Leiko, () => new LeikoView()},
                {AnalysisType.Mar, () => new MarTestView()},
                {AnalysisType.ProbnayaOtmivka, () => new ProbnayaPromivkaView()},
                {AnalysisType.Ros, () => new RosView()},
                {AnalysisType.Secret, () => new SecretView()},
                {AnalysisType.Spermogramma, () => new SpermogrammaView()},
                {AnalysisType.Uretrit, () => new UretritView()}
            };

        #endregion Fields

        #region Methods

        public static Type GetAnalysisType(AnalysisType type, DateTime dateTime) {
            switch (type) {
                case AnalysisType.Spermogramma: {
                    // The cutoff is inclusive: a date equal to AnalysisVersions.Spermogramma2
                    // still gets Spermogramma, and only later dates get Spermogramma2. The Bio
                    // case below follows the same rule.
                    return dateTime <= AnalysisVersions.Spermogramma2 ? typeof(Spermogramma) : typeof(Spermogramma2);
                }
                case AnalysisType.Bio: {
                    return dateTime <= AnalysisVersions.Bio2 ? typeof(Bio) : typeof(Bio2);
                }
                default:
                    return analysisTypeMap[type];
            }
        }

        /// <summary>
        /// Returns the factory, not a control. The date rule here matches GetAnalysisType, and a
        /// type missing from the view table throws KeyNotFoundException.
        /// </summary>
        public static Func<UserControl> GetAnalysisView(AnalysisType type, DateTime dateTime) {
            switch (type) {
                case AnalysisType.Spermogramma: {
                    return dateTime <= AnalysisVersions.Spermogramma2
                        ? (Func<UserControl>)(() => new SpermogrammaView())
                        : (() => new SpermogrammaView2());
                }
                case AnalysisType.Bio: {
                    return dateTime <= AnalysisVersions.Bio2 ? (Func<UserControl>)(() => new BioView()) : (() => new BioView2());
                }
                default:
                    return analysisTypeUserControlMap[type];
            }
        }

        #endregion Methods
    }
}
