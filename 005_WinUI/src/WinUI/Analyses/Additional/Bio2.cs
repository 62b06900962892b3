/*
 * Extends the same alpha-glucosidase and fructose calculations with a zinc value that can be
 * measured twice. A first zinc measurement whose ratio exceeds RedoThreshold sets RequiresRedo,
 * which unlocks a second measurement pair. Once that pair is fully parsable (RedoFilled), the pair
 * replaces the first measurement in Zinc, locks the first inputs and clears RequiresRedo. Each of
 * the four zinc setters calls RaiseZincChanged, so Zinc and the three redo flags are re-read
 * together. Validation and diagnoses compare Zinc with the range 0.31 to ZincFactor, which matches
 * ZincDefault.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Core.Extensions;
using WinUI.Validation;
using WinUI.ViewModel.Common;

namespace WinUI.Analyses.Additional
{
	/// <summary>
	/// Био-2
	/// </summary>
	[Serializable]
	public sealed class Bio2 : ValidatableViewModel
	{
		/// <summary>
		/// Used both as the multiplier in Zinc and as the upper bound of the normal zinc range in
		/// Validate and SearchDiagnoses.
		/// </summary>
		private const double ZincFactor = 1.53;
		/// <summary>
		/// Цинк более этого значения повторяется
		/// </summary>
		private const double RedoThreshold = ZincFactor * 40;

		private string alfaGlikozidazaLeft;
		private string alfaGlikozidazaRight;
		private string fructozaMeasured;
		private string fructozaStandard;
		private string obiem;
		private string popravka;
		private string zincMeasured;
		private string zincRedoMeasured;
		private string zincRedoStandard;
		private string zincStandard;

		public Bio2()
		{
			Popravka = "0,0104";
		}

		#region Static properties

		[XmlIgnore]
		public static string AlfaGlikozidazaDefault => "Больше 20 МЕ/эякулят";

		[XmlIgnore]
		public static string AlfaGlikozidazaName => "Алфа-гликозидаза";

		[XmlIgnore]
		public static string FructozaDefault => "Больше 13 мкмоль/эякулят";

		[XmlIgnore]
		public static string FructozaName => "Фруктоза";

		[XmlIgnore]
		public static string ZincDefault => "0,31-1,53 ммоль/л";

		[XmlIgnore]
		public static string ZincName => "Цинк";

		#endregion // Static properties

		#region Properties

		/// <summary>
		/// Becomes true once a parsable redo pair exists, so the first zinc inputs can be locked.
		/// </summary>
		[XmlIgnore]
		public bool BlockZincFirst => RedoFilled;

		/// <summary>
		/// The redo inputs stay available after a redo is entered, even though RequiresRedo then
		/// turns false.
		/// </summary>
		[XmlIgnore]
		public bool RedoUnlocked => RequiresRedo || RedoFilled;

		/// <summary>
		/// Требуется ли повторение теста
		/// </summary>
		[XmlIgnore]
		public bool RequiresRedo
		{
			get
			{
				if (RedoFilled || HasTire(ZincMeasured, ZincStandard))
					return false;

				ValidationResult<double> zincMeasured = ValidationHelper.Double(ZincMeasured);
				ValidationResult<double> zincStandard = ValidationHelper.Double(ZincStandard);
				// Example: measured 50, standard 1 gives 50 × 1.53 = 76.5, which is above 61.2, so
				// a redo is required. With measured 30, the result is 45.9 and no redo is needed.
				return zincMeasured.HasValue && zincStandard.HasValue && zincMeasured.Result / zincStandard.Result * ZincFactor > RedoThreshold;
			}
		}

		public string AlfaGlikozidaza
		{
			get
			{
				if (HasTire(AlfaGlikozidazaLeft, AlfaGlikozidazaRight, Popravka, Obiem))
					return "-";

				ValidationResult<double> alfaLeft = ValidationHelper.Double(AlfaGlikozidazaLeft);
				ValidationResult<double> alfaRight = ValidationHelper.Double(AlfaGlikozidazaRight);
				ValidationResult<double> popravka = ValidationHelper.Double(Popravka);
				ValidationResult<double> obiem = ValidationHelper.Double(Obiem);

				if (alfaLeft.HasValue && alfaRight.HasValue && popravka.HasValue && obiem.HasValue)
					return (Math.Round((alfaLeft.Result - alfaRight.Result) / popravka.Result * 0.479 * obiem.Result, 2))
						.ToString(CultureInfo.CurrentCulture);

				return string.Empty;
			}
		}

		public string AlfaGlikozidazaLeft
		{
			get { return alfaGlikozidazaLeft; }
			set
			{
				alfaGlikozidazaLeft = value;
				RaisePropertyChanged((() => AlfaGlikozidazaLeft));
				RaisePropertyChanged((() => AlfaGlikozidaza));
			}
		}

		public string AlfaGlikozidazaRight
		{
			get { return alfaGlikozidazaRight; }
			set
			{
				alfaGlikozidazaRight = value;
				RaisePropertyChanged((() => AlfaGlikozidazaRight));
				RaisePropertyChanged((() => AlfaGlikozidaza));
			}
		}

		public string Fructoza
		{
			get
			{
				if (HasTire(FructozaMeasured, FructozaStandard, Obiem))
					return "-";

				ValidationResult<double> fructozaMeasured = ValidationHelper.Double(FructozaMeasured);
				ValidationResult<double> fructozaStandard = ValidationHelper.Double(FructozaStandard);
				ValidationResult<double> obiem = ValidationHelper.Double(Obiem);
				if (fructozaMeasured.HasValue && fructozaStandard.HasValue && obiem.HasValue)
					return (Math.Round(fructozaMeasured.Result / fructozaStandard.Result * 14 * obiem.Result, 2))
						.ToString(CultureInfo.CurrentCulture);

				return string.Empty;
			}
		}

		public string FructozaMeasured
		{
			get { return fructozaMeasured; }
			set
			{
				fructozaMeasured = value;
				RaisePropertyChanged((() => FructozaMeasured));
				RaisePropertyChanged((() => Fructoza));
			}
		}

		public string FructozaStandard
		{
			get { return fructozaStandard; }
			set
			{
				fructozaStandard = value;
				RaisePropertyChanged((() => FructozaStandard));
				RaisePropertyChanged((() => Fructoza));
			}
		}

		public string Obiem
		{
			get { return obiem; }
			set
			{
				obiem = value;
				RaisePropertyChanged((() => Obiem));
				// Zinc does not read Obiem, so only the volume-based results are re-announced.
				RaisePropertyChanged((() => AlfaGlikozidaza));
				RaisePropertyChanged((() => Fructoza));
			}
		}

		public string Popravka
		{
			get { return popravka; }
			set
			{
				popravka = value;
				RaisePropertyChanged((() => Popravka));
				RaisePropertyChanged((() => AlfaGlikozidaza));
			}
		}

		public string Zinc
		{
			get
			{
				// No HasValue check is needed here, because RedoFilled already required both redo
				// strings to parse. The redo result is also doubled.
				if (RedoFilled)
				{
					ValidationResult<double> zinc = ValidationHelper.Double(ZincRedoMeasured);
					ValidationResult<double> standard = ValidationHelper.Double(ZincRedoStandard);
					// Example: redo measured 0.3, standard 0.5 gives 0.6 × 1.53 × 2 = 1.836,
					// rounded to 1.84.
					return (Math.Round(zinc.Result / standard.Result * ZincFactor * 2.0, 2))
						.ToString(CultureInfo.CurrentCulture);
				}

				if (HasTire(ZincMeasured, ZincStandard))
					return "-";

				ValidationResult<double> zincMeasured = ValidationHelper.Double(ZincMeasured);
				ValidationResult<double> zincStandard = ValidationHelper.Double(ZincStandard);
				if (zincMeasured.HasValue && zincStandard.HasValue)
					return (Math.Round(zincMeasured.Result / zincStandard.Result * ZincFactor, 2))
						.ToString(CultureInfo.CurrentCulture);

				return string.Empty;
			}
		}

		public string ZincMeasured
		{
			get { return zincMeasured; }
			set
			{
				zincMeasured = value;
				RaisePropertyChanged((() => ZincMeasured));
				RaiseZincChanged();
			}
		}

		public string ZincStandard
		{
			get { return zincStandard; }
			set
			{
				zincStandard = value;
				RaisePropertyChanged((() => ZincStandard));
				RaiseZincChanged();
			}
		}

		public string ZincRedoMeasured
		{
			get { return zincRedoMeasured; }
			set
			{
				zincRedoMeasured = value;
				RaisePropertyChanged((() => ZincRedoMeasured));
				RaiseZincChanged();
			}
		}

		public string ZincRedoStandard
		{
			get { return zincRedoStandard; }
			set
			{
				zincRedoStandard = value;
				RaisePropertyChanged((() => ZincRedoStandard));
				RaiseZincChanged();
			}
		}

		private bool RedoFilled
		{
			get
			{
				// Blank, null or dash redo inputs all count as not filled. Only then are both
				// values parsed.
				if (HasTire(ZincRedoMeasured, ZincRedoStandard) ||
					string.IsNullOrWhiteSpace(ZincRedoMeasured) ||
					string.IsNullOrWhiteSpace(ZincRedoStandard))
					return false;

				ValidationResult<double> measured = ValidationHelper.Double(ZincRedoMeasured);
				ValidationResult<double> standard = ValidationHelper.Double(ZincRedoStandard);
				return measured.HasValue && standard.HasValue;
			}
		}

		#endregion // Properties

		protected override ValidationStatus Validate(string propertyName)
		{
			if (propertyName == NameOf<Bio2>.Property(x => x.Fructoza))
				return ValidationHelper.Double(Fructoza, 13, null, true).Status;

			if (propertyName == NameOf<Bio2>.Property(x => x.Zinc))
				return RequiresRedo
					? ValidationStatus.Warning
					: ValidationHelper.Double(Zinc, 0.31, ZincFactor).Status;

			if (propertyName == NameOf<Bio2>.Property(x => x.AlfaGlikozidaza))
				return ValidationHelper.Double(AlfaGlikozidaza, 20, null, true).Status;

			return ValidationStatus.Ok;
		}

		protected override List<string> SearchDiagnoses()
		{
			List<string> list = new List<string>();
			// The redo inputs are included, so an entered redo takes part in the AllHasTire check.
			if (AllHasTire(AlfaGlikozidaza, AlfaGlikozidazaLeft, AlfaGlikozidazaRight, 
				Zinc, ZincMeasured, ZincStandard, ZincRedoMeasured, ZincRedoStandard, 
				Fructoza, FructozaMeasured, FructozaStandard, Obiem, Popravka))
				return list;

			if (new AnalysisValue<double>(Fructoza).LessOrEq(13))
				list.Add("Нарушение функции визикул");

			if (new AnalysisValue<double>(Zinc).Less(0.31))
				list.Add("TODO: диагноз при снижении цинка");

			// The bounds here are strict, so a Zinc value exactly 0.31 or 1.53 adds no message.
			if (new AnalysisValue<double>(Zinc).Greater(ZincFactor))
				list.Add("TODO: диагноз при повышении цинка");

			if (new AnalysisValue<double>(AlfaGlikozidaza).LessOrEq(20))
				list.Add("Нарушение функции придатков яичек");

			if (list.Count == 0)
				list.Add("Норма");

			return list;
		}

		private static bool HasTire(params string[] properties)
		{
			return properties.Any(property => property == "-");
		}

		/// <summary>
		/// Zinc, RequiresRedo, BlockZincFirst and RedoUnlocked all depend on the four zinc inputs.
		/// Any change to one input must refresh them all.
		/// </summary>
		private void RaiseZincChanged()
		{
			RaisePropertyChanged((() => Zinc));
			RaisePropertyChanged((() => RequiresRedo));
			RaisePropertyChanged((() => BlockZincFirst));
			RaisePropertyChanged((() => RedoUnlocked));
		}
	}
}
