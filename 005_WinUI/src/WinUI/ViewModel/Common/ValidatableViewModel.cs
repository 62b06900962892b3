using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using WinUI.Validation;
using WinUI.Analyses;

namespace WinUI.ViewModel.Common
{
    public abstract class ValidatableViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Message returned if incorrect value pasted
        /// </summary>
        private const string ValidationMessage = "Show Some Blood!";
        /// <summary>
        /// Properties with "Error" status
        /// </summary>
        private readonly HashSet<string> errors = new HashSet<string>();

        /// <summary>
        /// Properties with "NullValue" status
        /// </summary>
        private readonly HashSet<string> nulls = new HashSet<string>();

        /// <summary>
        /// Properties with "Warning" status.
        /// </summary>
        private readonly HashSet<string> warnings = new HashSet<string>();

        private bool isValid;
        private AnalysisViewModel model;

        protected ValidatableViewModel()
        {
        }

        /// <summary>
        /// Validate record through all fields and return list of warnings (with status "Warning").
        /// </summary>
        /// <returns>List of warnings (with status "Warning")</returns>
        public HashSet<string> ForceValidate()
        {
            // invoke get indexer for all properties for forcing check all
            foreach (var unused in GetType().GetProperties().Select(prop => this[prop.Name]))
            {
            }
            return warnings;
        }

        protected abstract ValidationStatus Validate(string propertyName);

        /// <summary>
        /// Unused, but should exists for IDataErrorInfo
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Are any null fields exists which should be filled.
        /// </summary>
        [XmlIgnore]
        public bool HasNulls => nulls.Any();

        [XmlIgnore]
        public bool IsValid
        {
            get => isValid;
            set
            {
                isValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }

        [XmlIgnore]
        public bool IsSpermogrammaByKruger => ConcreteAnalysis?.Contains("строгие критерии") == true;

        protected string ConcreteAnalysis => model?.Model?.PriceListItem?.Name;

        /// <summary>
        /// Indexer for IDataErrorInfo 
        /// </summary>
        /// <param name="columnName">working property name</param>
        public string this[string columnName]
        {
            get
            {
                if (model?.IsFinished == false)
                {
                    var diagnoses = SearchDiagnoses();
                    if (diagnoses.Any())
                    {
                        var diagnosis = string.Join(". ", diagnoses.Distinct()) + ".";
                        model.Conclusion = diagnosis;
                    }
                    else
                    {
                        model.Conclusion = string.Empty;
                    }
                }

                var validationStatus = Validate(columnName);
                switch (validationStatus)
                {
                    default:
                        errors.Remove(columnName);
                        nulls.Remove(columnName);
                        warnings.Remove(columnName);
                        break;
                    case ValidationStatus.Error:
                        errors.Add(columnName);
                        nulls.Remove(columnName);
                        warnings.Remove(columnName);
                        break;
                    case ValidationStatus.NullValue:
                        errors.Remove(columnName);
                        nulls.Add(columnName);
                        warnings.Remove(columnName);
                        break;
                    case ValidationStatus.Warning:
                        errors.Remove(columnName);
                        nulls.Remove(columnName);
                        warnings.Add(columnName);
                        break;
                }
                IsValid = !errors.Any();

                if (validationStatus == ValidationStatus.Warning)
                {
                    return "Warning";
                }

                return validationStatus == ValidationStatus.Error
                    ? ValidationMessage
                    : null;
            }
        }

        /// <summary>
        /// List of diagnoses found for the analysis, used to build the conclusion
        /// </summary>
        /// <returns></returns>
        protected virtual List<string> SearchDiagnoses() => new List<string>();

        public virtual bool ValidateBeforeSave() => true;

        public virtual void AfterInit(AnalysisViewModel model)
        {
            this.model = model;
        }

        protected static bool AllHasTire(params string[] properties) => properties.All(property => property == "-");
    }
}
