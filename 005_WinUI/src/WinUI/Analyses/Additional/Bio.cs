/*
 * Computes three derived values (alpha-glucosidase, citrate, fructose) from raw string inputs,
 * checks them against fixed thresholds and turns them into diagnosis text. Each computed property
 * re-parses its inputs on every read, so nothing is cached. Every raw-input setter raises change
 * notifications for itself and for each computed value that reads it, so bound views re-read the
 * results. A "-" in any input makes the dependent result "-", and an unparsable input makes it
 * empty. Validate and SearchDiagnoses read only the computed strings and share the thresholds 13,
 * 10 and 20.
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
	[Serializable]
	public sealed class Bio : ValidatableViewModel
	{
		private string alfaGlikozidazaLeft;

		private string alfaGlikozidazaRight;

		private string cytratMeasured;

		private string cytratStandard;

		private string fructozaMeasured;

		private string fructozaStandard;

		/// <summary>
		/// Shared by all three computed values, so its setter must notify all of them.
		/// </summary>
		private string obiem;

		/// <summary>
		/// Read only by AlfaGlikozidaza, where it is the divisor.
		/// </summary>
		private string popravka;

		public Bio()
		{
			// Set through the property, not the field, so change notifications fire. The text is
			// parsed later by ValidationHelper.Double like any user entry.
			Popravka = "0,0104";
		}

		/// <summary>
		/// Static display name and reference-range text, marked XmlIgnore so they stay out of the
		/// serialized data.
		/// </summary>
		[XmlIgnore]
		public static string AlfaGlikozidazaDefault
		{
			get { return "Больше 20 МЕ/эякулят"; }
		}

		[XmlIgnore]
		public static string AlfaGlikozidazaName
		{
			get { return "Алфа-гликозидаза"; }
		}

		[XmlIgnore]
		public static string CytratDefault
		{
			get { return "Больше 10 мг/эякулят"; }
		}

		[XmlIgnore]
		public static string CytratName
		{
			get { return "Цитрат"; }
		}

		[XmlIgnore]
		public static string FructozaDefault
		{
			get { return "Больше 13 мкмоль/эякулят"; }
		}

		[XmlIgnore]
		public static string FructozaName
		{
			get { return "Фруктоза"; }
		}

		public string AlfaGlikozidaza
		{
			get
			{
				// The dash check runs before parsing, so a "-" input yields "-" rather than an
				// empty result.
				if (HasTire(new[] { AlfaGlikozidazaLeft, AlfaGlikozidazaRight, Popravka, Obiem }))
					return "-";

				ValidationResult<double> alfaLeft = ValidationHelper.Double(AlfaGlikozidazaLeft);
				ValidationResult<double> alfaRight = ValidationHelper.Double(AlfaGlikozidazaRight);
				ValidationResult<double> popravka = ValidationHelper.Double(Popravka);
				ValidationResult<double> obiem = ValidationHelper.Double(Obiem);

				// Example: Left 0.5, Right 0.3, Popravka 0.0104, Obiem 3 gives 0.2 / 0.0104 =
				// 19.2308, then × 0.479 = 9.2115, then × 3 = 27.63 after rounding to two places.
				if (alfaLeft.HasValue && alfaRight.HasValue && popravka.HasValue && obiem.HasValue)
					return (Math.Round((alfaLeft.Result - alfaRight.Result) / popravka.Result * 0.479 * obiem.Result, 2))
						.ToString(CultureInfo.CurrentCulture);

				// Reached when any input does not parse, including inputs that are still null.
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

		public string Cytrat
		{
			get
			{
				if (HasTire(new[] { CytratMeasured, CytratStandard, Obiem }))
					return "-";

				ValidationResult<double> cytratMeasured = ValidationHelper.Double(CytratMeasured);
				ValidationResult<double> cytratStandard = ValidationHelper.Double(CytratStandard);
				ValidationResult<double> obiem = ValidationHelper.Double(Obiem);

				// Example: Obiem 3, measured 0.5, standard 0.6 gives 3 × 0.5 / 0.6 × 4 = 10. A
				// zero standard divides by zero in double arithmetic, so no exception is thrown.
				if (cytratMeasured.HasValue && cytratStandard.HasValue && obiem.HasValue)
					return (Math.Round(obiem.Result * cytratMeasured.Result / cytratStandard.Result * 4, 2)).ToString(CultureInfo.CurrentCulture);

				return string.Empty;
			}
		}

		public string CytratMeasured
		{
			get { return cytratMeasured; }
			set
			{
				cytratMeasured = value;
				RaisePropertyChanged((() => CytratMeasured));
				RaisePropertyChanged((() => Cytrat));
			}
		}

		public string CytratStandard
		{
			get { return cytratStandard; }
			set
			{
				cytratStandard = value;
				RaisePropertyChanged((() => CytratStandard));
				RaisePropertyChanged((() => Cytrat));
			}
		}

		public string Fructoza
		{
			get
			{
				if (HasTire(new[] { FructozaMeasured, FructozaStandard, Obiem }))
					return "-";

				ValidationResult<double> fructozaMeasured = ValidationHelper.Double(FructozaMeasured);
				ValidationResult<double> fructozaStandard = ValidationHelper.Double(FructozaStandard);
				ValidationResult<double> obiem = ValidationHelper.Double(Obiem);
				// Example: measured 0.4, standard 0.5, Obiem 3 gives 0.8 × 14 × 3 = 33.6.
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
				// Volume feeds every result, so all three computed properties are re-announced.
				obiem = value;
				RaisePropertyChanged((() => Obiem));
				RaisePropertyChanged((() => AlfaGlikozidaza));
				RaisePropertyChanged((() => Fructoza));
				RaisePropertyChanged((() => Cytrat));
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

		protected override ValidationStatus Validate(string propertyName)
		{
			// The numbers 13, 10 and 20 match the thresholds in SearchDiagnoses and the reference
			// texts above. Properties other than these three always validate as Ok.
			if (propertyName == NameOf<Bio>.Property(x => x.Fructoza))
				return ValidationHelper.Double(Fructoza, 13, null, true).Status;
			if (propertyName == NameOf<Bio>.Property(x => x.Cytrat))
				return ValidationHelper.Double(Cytrat, 10, null, true).Status;
			if (propertyName == NameOf<Bio>.Property(x => x.AlfaGlikozidaza))
				return ValidationHelper.Double(AlfaGlikozidaza, 20, null, true).Status;

			return ValidationStatus.Ok;
		}

		protected override List<string> SearchDiagnoses()
		{
			List<string> list = new List<string>();
			// When AllHasTire accepts the listed values, the method returns an empty list, without
			// even the "Норма" entry.
			if (AllHasTire(AlfaGlikozidaza, AlfaGlikozidazaLeft, AlfaGlikozidazaRight, Cytrat, CytratMeasured, CytratStandard, Fructoza, FructozaMeasured,
				FructozaStandard, Obiem, Popravka))
				return list;

			if (new AnalysisValue<double>(Fructoza).LessOrEq(13))
				list.Add("Нарушение функции визикул");

			if (new AnalysisValue<double>(Cytrat).LessOrEq(10))
				list.Add("Нарушение функции простаты");

			if (new AnalysisValue<double>(AlfaGlikozidaza).LessOrEq(20))
				list.Add("Нарушение функции придатков яичек");

			// "Норма" is added only when no threshold check added a message.
			if (list.Count == 0)
				list.Add("Норма");

			return list;
		}

		private static bool HasTire(params string[] properties)
		{
			// Matches only the exact one-character string "-". Padded text or null does not count.
			return properties.Any(property => property == "-");
		}
	}
}
