/*
 * Maps wizard steps to and from controller action names by appending or stripping the suffix
 * "Step", and reaches neighbouring steps by enum arithmetic. StepToAction turns Next, Previous or
 * Current into the target step's action name, and FromActionName parses such a name back, throwing
 * on anything it cannot read.
 */
using System;
using PRILEVEX.Localization;
using PRILEVEX.Logging;

namespace PRILEVEX.WebUI.Helpers
{
    public static class WizardActionExtension
    {
        public static bool IsStep(this WizardAction action)
        {
            return action == WizardAction.Next || action == WizardAction.Previous;
        }
    }

    public static class WizardStepExtension
    {
        const string StepSuffix = "Step";

        public static bool IsValid(this WizardStep step)
        {
            return step != WizardStep.Invalid && step != WizardStep.InvalidHigh;
        }

        /// <summary>
        /// Only Invalid yields null; General yields "GeneralStep".
        /// </summary>
        public static string CurrentAction(this WizardStep step)
        {
            if (step == WizardStep.Invalid)
            {
                return null;
            }
            return step + StepSuffix;
        }

        public static string NextAction(this WizardStep step)
        {
            // Takes the enum value one above, so the result follows the declaration order of
            // WizardStep.
            return CurrentAction(step + 1);
        }

        public static string PreviousAction(this WizardStep step)
        {
            return CurrentAction(step - 1);
        }

        public static string StepToAction(this WizardStep step, WizardAction action)
        {
            if (action == WizardAction.Previous)
                return step.PreviousAction();
            else if (action == WizardAction.Next)
                return step.NextAction();
            else if (action == WizardAction.Current)
                return step.CurrentAction();
            // Any other action is returned as its own name.
            return action.ToString();
        }
        public static string JumpToStep(this WizardStep step, WizardStep jumpTo)
        {
            // The current step is ignored; only jumpTo decides the result.
            return CurrentAction(jumpTo);
        }

        public static bool IsFirstStep(this WizardStep step)
        {
            return step == WizardStep.General;
        }

        public static bool IsLastStep(this WizardStep step)
        {
            return step == WizardStep.Action;
        }

        /// <summary>
        /// "GeneralStep" gives General; a name without the suffix, or a prefix that Enum.TryParse
        /// cannot read with its default case-sensitive matching, throws.
        /// </summary>
        public static WizardStep FromActionName(string actionName)
        {
            if (actionName.EndsWith(StepSuffix))
            {
                WizardStep nextStep;
                if (Enum.TryParse(actionName.Substring(0, actionName.Length - StepSuffix.Length), out nextStep))
                {
                    return nextStep;
                }
                throw MftContext.ForWebUi.GenericContext("Unable to parse " + actionName + " to WizardStep").ToWebUiException();
            }
            throw MftContext.ForWebUi.GenericContext("Invalid action name " + actionName + ". Action name should end in -Step").ToWebUiException();
        }
    }
}
