/*
 * Converts between a RetentionPolicy, which holds separate Days, Months and Years counts, and a
 * form model that holds one Value with one TimeUnit. CreateFromRetentionPolicy reads a policy in,
 * and CopyToRetentionPolicy writes the model back out.
 */
using System;
using System.Web;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using System.ComponentModel.DataAnnotations;

namespace PRILEVEX.WebUI.Models
{
	public class RetentionModel
	{
		public bool IsActive { get; set; }
		/// <summary>
		/// A byte-typed view of IsActive, and setting it updates IsActive.
		/// </summary>
		public YesNoByte IsActiveYesNo { get { return IsActive.ToYesNoByte(); } set { IsActive = value.ToBool(); } }
		public TimeUnit TimeUnit { get; set; }
		public int DesiredHourOfExecution { get; set; }

		[Range(0, 2147483647, ErrorMessage = "[InvalidValue]")]
		[DataType("int", ErrorMessage = "[InvalidValue]")]
		[Required(ErrorMessage = "[ValueRequired]")]
		public int Value { get; set; }

		public static RetentionModel CreateFromRetentionPolicy(RetentionPolicy retentionPolicy)
		{
			var model = new RetentionModel();
			model.CopyFromRetentionPolicy(retentionPolicy);
			return model;
		}

		private void CopyFromRetentionPolicy(RetentionPolicy retentionPolicy)
		{
			IsActive = retentionPolicy.IsActive;
			DesiredHourOfExecution = retentionPolicy.DesiredHourOfExecution;
			// Years wins over Months, and Months wins over Days. For example, Years 0, Months 6
			// and Days 10 gives Months and 6, and the 10 days are not carried over. A policy with
			// all counts zero gives Days and 0.
			if (retentionPolicy.Years > 0)
			{
				TimeUnit = TimeUnit.Years;
				Value = retentionPolicy.Years;
			}
			else if (retentionPolicy.Months > 0)
			{
				TimeUnit = TimeUnit.Months;
				Value = retentionPolicy.Months;
			}
			else
			{
				TimeUnit = TimeUnit.Days;
				Value = retentionPolicy.Days;
			}
		}

		public void CopyToRetentionPolicy(RetentionPolicy retentionPolicy)
		{
			retentionPolicy.IsActive = IsActive;
			retentionPolicy.DesiredHourOfExecution = DesiredHourOfExecution;
			// All three counts are cleared first so that only the chosen unit is nonzero. A
			// TimeUnit outside the three cases leaves all of them zero.
			retentionPolicy.Days = 0;
			retentionPolicy.Months = 0;
			retentionPolicy.Years = 0;
			switch (TimeUnit)
			{
				case TimeUnit.Days:
					retentionPolicy.Days = Value;
					break;
				case TimeUnit.Months:
					retentionPolicy.Months = Value;
					break;
				case TimeUnit.Years:
					retentionPolicy.Years = Value;
					break;
			}
		}
	}
}
