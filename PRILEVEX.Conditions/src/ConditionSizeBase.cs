/*
 * Numeric comparison conditions over a message's attachments, either by count or by size.
 * ConditionSizeBase holds a SizeMode and lower and upper Number bounds, fills them from posted
 * form fields in Update, and builds the description. Subclasses fix which options the editor shows
 * and how units are parsed. At match time each subclass picks the attachments to include from the
 * inline and standard flags and reduces them to a number. It then hands that number to
 * SizeModeExtensions.IsMatch, where the implicit conversion of Number to decimal applies the unit
 * multiplier.
 */
using System;
using PRILEVEX.Conditions.Types;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using PRILEVEX.Agent;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions
{
    [Serializable]
    public abstract class ConditionSizeBase : ConditionBase
    {
        /// <summary>
        /// These public fields are what XmlSerializer stores; UpperNumber is only consulted for
        /// Between and NotBetween.
        /// </summary>
        public SizeMode SizeMode;
        public Number LowerNumber;
        public Number UpperNumber;
        public bool IsCumulative;

        public override bool Update(NameValueCollection data)
        {
            // A failed parse leaves SizeMode at its default, EqualTo; &= does not short-circuit,
            // so the remaining fields are still parsed.
            bool result = Enum.TryParse(data["sizeMode"], out SizeMode);
            result &= LowerNumber.SetValue(data["lowerValue"], ParseUnit(data["lowerUnit"]));
            if (SizeMode.UsesTwoValues())
            {
                result &= UpperNumber.SetValue(data["upperValue"], ParseUnit(data["upperUnit"]));
                // This comparison goes through the implicit decimal conversion, so units are
                // applied first: lower 2 MB (2097152) and upper 500 KB (512000) are swapped,
                // keeping lower <= upper for IsMatch.
                if (UpperNumber < LowerNumber)
                {
                    var clone = UpperNumber;
                    UpperNumber = LowerNumber;
                    LowerNumber = clone;
                }
            }

            if (ShowCumulative)
			{
                // Only the first comma-separated part is parsed, so a posted "true,false" gives
                // true.
                result &= bool.TryParse(data["isCumulative"].Split(",".ToCharArray()).First(), out IsCumulative);
			}

            return result;
        }

        /// <summary>
        /// These editor options decide which inputs are shown and which values the bounds accept.
        /// </summary>
        public abstract bool ShowCumulative { get; }
        public abstract bool ShowUnit { get; }
        public abstract bool ShowEqual { get; }
        public abstract bool AllowNegativeValues { get; }
        public abstract bool AllowDecimals { get; }
        public abstract string SizeModePrefixText { get; }

        protected abstract Enum ParseUnit(string unit);

        public override ConditionRender RenderEngine 
		{ 
			get { return ConditionRender.Size; }
		}
		
		public override string Description
		{
			get
			{
			    StringBuilder buffer = new StringBuilder();
			    // E.g. Between with 1 MB and 5 MB gives the lower-cased mode text followed by "1
			    // MB {And} 5 MB"; units appear only when ShowUnit is true.
			    buffer.Append(MftContext.ForEnum.Enum(SizeMode.ToString()).ToString().ToLower() + " " + LowerNumber.Value);
			    if (ShowUnit)
                {
                    buffer.Append(" " + LowerNumber.Unit.ToString());
                }

			    if (SizeMode == SizeMode.Between || SizeMode == SizeMode.NotBetween)
                {
                    buffer.Append(" {And} " + UpperNumber.Value);
                    if (ShowUnit)
                    {
                        buffer.Append(" " + UpperNumber.Unit.ToString());
                    }
                }
			    return buffer.ToString();
			}
		}
    }

    /// <summary>
    /// Check if specified messae has or not special attachments, define:
    ///		Minimum number of attachments
    ///		Maximum number of attachments (optional)
    ///  matchCondition = min <= count <= max
    /// </summary>
    [Serializable]
    public class AttachmentCountCondition : ConditionSizeBase
    {
        public override bool ShowCumulative { get { return false; } }
        public override bool AllowNegativeValues { get { return false; } }
        public override bool AllowDecimals { get { return false; } }
        public override bool ShowUnit { get { return false; } }
        public override bool ShowEqual { get { return true; } }
        public override string SizeModePrefixText { get { return "{NumberOfAttachmentsIs}"; } }

        #region constructors
        /// <summary>
        /// With no upper value, UpperNumber keeps its default value of 0.
        /// </summary>
        public AttachmentCountCondition(decimal lowerValue, decimal? upperValue = null) : this()
        {
            LowerNumber.Value = lowerValue;
            if (upperValue != null)
            {
                UpperNumber.Value = (decimal)upperValue;
            }
        }

        public AttachmentCountCondition()
        {
            LowerNumber = new Number(AllowNegativeValues, AllowDecimals);
            UpperNumber = new Number(AllowNegativeValues, AllowDecimals);
        }
        #endregion

        /// <summary>
        /// Counts have no unit; the null leaves each Number's unit unset, so bounds compare as
        /// plain counts.
        /// </summary>
        protected override Enum ParseUnit(string unit)
        {
            return null;
        }

        /// <param name="parser">Email message to check</param>
        /// <param name="includeInline">include inline attachments</param>
        /// <param name="includeStandard">include standard attachments</param>
        public override bool IsMatch(IEmailMessageParser parser, bool includeInline, bool includeStandard)
        {
            // The index maps the two flags: both set gives 0 (AllAttachments), standard only gives
            // 2, inline only gives 1, and neither gives 3.
            AttachmentTypeSingle whatToInclude = 
                new AttachmentTypeSingle[] { AttachmentTypeSingle.AllAttachments, AttachmentTypeSingle.InlineAttachmentsOnly, AttachmentTypeSingle.StandardAttachmentsOnly, AttachmentTypeSingle.Invalid }
                [includeStandard ? (includeInline ? 0 : 2) : (includeInline ? 1 : 3)];
            decimal attachmentCount = 0;
            foreach (var emailAttachment in parser.Attachments)
            {
                if (whatToInclude.IsAttachmentIncluded(emailAttachment))
                {
                    attachmentCount++;
                }
            }

            // A message with no included attachments counts as 0, so e.g. LessThan 1 or EqualTo 0
            // match it.
            var verificationResult = SizeMode.IsMatch(LowerNumber, UpperNumber, attachmentCount);
            MftContext.ForAgent.GenericContext(GetConditionType().ToString() + (verificationResult ? "failed" : "matched"));
            return verificationResult;
        }

        public override string Description
        {
            get { return " {AttachmentCountIs} " + base.Description; }
        }
    }

    /// <summary>
    /// Check if specified messae has or not special attachments, define:
    ///		Minimum size of attachments
    ///		Maximum size of attachments (optional)
    ///  matchCondition = min <= size <= max
    /// </summary>
    [Serializable]
    public class AttachmentSizeCondition : ConditionSizeBase
    {
        public AttachmentSizeCondition()
        {
            // Bounds start in megabytes until Update supplies a unit.
            LowerNumber = new Number(AllowNegativeValues, AllowDecimals, FileSizeUnit.MB);
            UpperNumber = new Number(AllowNegativeValues, AllowDecimals, FileSizeUnit.MB);
        }

        /// <summary>
        /// The parsed FileSizeUnit is returned boxed as Enum so Number can multiply by its byte
        /// value.
        /// </summary>
        protected override Enum ParseUnit(string unit)
        {
            FileSizeUnit result;
            Enum.TryParse(unit, out result);
            return result;
        }

        public AttachmentSizeCondition(decimal lowerValue, decimal? upperValue) : this()
        {
            LowerNumber.Value = lowerValue;
            if (upperValue != null)
            {
                UpperNumber.Value = (decimal)upperValue;
            }
        }

        public override bool ShowCumulative { get { return true; } }
        public override bool AllowNegativeValues { get { return false; } }
        public override bool AllowDecimals { get { return true; } }
        public override bool ShowUnit { get { return true; } }
        public override bool ShowEqual { get { return false; } }
        public override string SizeModePrefixText { get { return "AttachmentSizeIs"; } }

        public override bool IsMatch(IEmailMessageParser parser, bool includeInline, bool includeStandard)
        {
            // Starts false, so in non-cumulative mode a message with no included attachments never
            // matches.
            bool verificationResult = false;
            AttachmentTypeSingle whatToInclude =
                new AttachmentTypeSingle[] { AttachmentTypeSingle.AllAttachments, AttachmentTypeSingle.InlineAttachmentsOnly, AttachmentTypeSingle.StandardAttachmentsOnly, AttachmentTypeSingle.Invalid }
                [includeStandard ? (includeInline ? 0 : 2) : (includeInline ? 1 : 3)];
            decimal attachmentSize = 0;
            foreach (var emailAttachment in parser.Attachments)
            {
                if (whatToInclude.IsAttachmentIncluded(emailAttachment))
                {
                    // Non-cumulative mode matches if any single included attachment satisfies the
                    // mode; cumulative mode sums the Content lengths and tests the total once.
                    // E.g. Between 1 MB and 5 MB with two 3 MB attachments: each attachment
                    // matches, but the 6 MB total does not.
                    if (IsCumulative)
                    {
                        attachmentSize += emailAttachment.Content.Length;
                    }
                    else
                    {
                        verificationResult |= SizeMode.IsMatch(LowerNumber, UpperNumber, emailAttachment.Content.Length);
                    }
                }
            }

            if (IsCumulative)
			{
                // In cumulative mode an empty selection is tested as a total of 0, which LessThan
                // any positive bound accepts.
                verificationResult |= SizeMode.IsMatch(LowerNumber, UpperNumber, attachmentSize);
			}

            MftContext.ForAgent.GenericContext(GetConditionType().ToString() + (verificationResult ? "failed" : "matched"));
            return verificationResult;
        }

        public override string Description
        {
            // The prefix token follows IsCumulative, matching how IsMatch measures the
            // attachments.
            get { return (IsCumulative ? " {SizeOfAllAttachmentsIs} " : " {SizeOfAnyAttachmentIs} ") + base.Description; }
        }
    }
}
