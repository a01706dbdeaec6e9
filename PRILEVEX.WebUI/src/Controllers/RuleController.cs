/*
 * Runs a multi-step wizard that creates and edits rules, and also lists, reorders and deletes
 * them. The wizard never works on a listed rule directly. Create inserts a new record flagged
 * temporary, and Edit moves to the copy returned by DuplicateForEdit. Each step's POST goes
 * through WizardActions, which loads that record by id, copies only the step's own fields onto it,
 * drops ModelState entries for other fields, validates, and then saves and navigates or re-renders
 * the step. The condition and exception steps first run ConditionAction, which switches single
 * conditions on or off, creates them or saves their settings. ListingAjax fills a Telerik grid
 * with the rules that are not temporary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using PRILEVEX.Conditions;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.UiDataViews;
using PRILEVEX.UiDataViews.LocalizedDataSnapshot;
using PRILEVEX.WebUI.Helpers;
using Telerik.Web.Mvc;
using PRILEVEX.Conditions.Types;
using PRILEVEX.Util;

namespace PRILEVEX.WebUI.Controllers
{
    using System.Web.UI;
    using PRILEVEX.Logging;


    [CustomAuthorize]
    public class RuleController : ControllerWithUser
    {
        /// <summary>
        /// Default per-recipient download limit given to every rule made by Create.
        /// </summary>
        private static readonly int DefaultMaxDownloads = 30;

        /// <summary>
        /// Default expiration, in days, given to every rule made by Create.
        /// </summary>
        private static readonly double DefaultExpirationDays = 30d;

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Create()
        {
            // The rule is inserted at once, before any wizard step, so every later step can load
            // it by id. IsTemporary is Yes, so ListingAjax, which asks only for IsTemporary No,
            // never shows it while it is being edited.
            Rule rule = Provider.RuleProvider.Create();
            rule.Name = string.Empty;
            rule.Description = string.Empty;
            rule.RuleDescription = string.Empty;
            rule.IsForAllUsers = YesNoByte.Yes;
            rule.HasDirection = YesNoExtensions.ToYesNoByte(false);
            rule.MaxDownloadsPerRecipient = DefaultMaxDownloads;
            rule.ExpirationDays = DefaultExpirationDays;
            rule.IsTemporary = YesNoByte.Yes;
            rule.TempForId = -1;
            rule.CreationDate = DateTime.Now;
            // TenantDomain is Domain and Company joined into one string, the same value
            // WizardActions assigns on each step.
            rule.TenantDomain = Domain + Company;
            rule.Insert(false);
            // Sends the client to the first wizard step for the id the insert just produced.
            return AjaxGetResult("Rule/GeneralStep/" + rule.Id);
        }

        [HttpPost]
        public ActionResult Edit(long id)
        {
            return SafeAction(() =>
            {
                Rule rule = Provider.RuleProvider.GetById(id);
                // A rule that is already temporary is not copied again; the request goes back to
                // the index instead.
                if (rule.IsTemporary.ToBool()) return RedirectToMftIndexRoute();
                Rule tempRule = rule.DuplicateForEdit();
                // Every later step works on the copy's id, not the id that was posted.
                return RedirectToMftRoute("GeneralStep", tempRule.Id);
            });
        }

        [HttpPost]
        public ActionResult Delete(long id)
        {
            return SafeAction(() =>
            {
                Rule rule = Provider.RuleProvider.GetById(id);
                // Removes the rule together with its conditions, the same call WizardActions uses
                // when a wizard is discarded.
                rule.DeleteWithConditions();
                return AjaxResultEmpty();
            });
        }

        [HttpPost]
        public ActionResult Up(long id)
        {
            return SafeAction(() =>
                   {
                       var rule = Provider.RuleProvider.GetById(id);
                       // Up and Down only move the rule and save it; the listing shows rules in
                       // OrderId order.
                       rule.MoveUpAndSave();
                       return AjaxResultEmpty();
                   });
        }

        [HttpPost]
        public ActionResult Down(long id)
        {
            return SafeAction(() =>
            {
                var rule = Provider.RuleProvider.GetById(id);
                rule.MoveDownAndSave();
                return AjaxResultEmpty();
            });
        }

        /// <summary>
        /// Keeps only the ModelState entries whose key matches one of the given field names,
        /// ignoring case, because every step binds a whole Rule. For example, with HasDirection and
        /// Direction, an error under "Name" is removed and one under "direction" is kept. A key
        /// must match a name in full, so a prefixed key such as "Direction.X" would be removed too.
        /// </summary>
        private void FilterValidationFields(IEnumerable<string> validationFields)
        {
            IEnumerable<string> lowerFields = validationFields.Select(field => field.ToLower());
            // The keys are copied with ToList first, because removing entries while enumerating
            // the live key collection would throw.
            ModelState.Keys.ToList()
                             .ForEach(key =>
                             { if (!lowerFields.Contains(key.ToLower()))
                                    ModelState.Remove(key); }
                             );

        }

        public ActionResult GeneralStep(long id)
        {
            return AjaxResult("GeneralStep", Provider.RuleProvider.GetById(id));
        }

        /// <summary>
        /// Request validation is off so the name and description fields may carry characters that
        /// ASP.NET would otherwise reject.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult GeneralStep(Rule rule, long id, WizardAction actionu, WizardStep? stepJump)
        {
            return SafeAction(() =>
            {
                // The lambda copies the four General fields onto the stored record, and the list
                // keeps ModelState errors for those same four names only.
                return WizardActions(rule,
                    id,
                    actionu,
                    WizardStep.General,
                    stepJump,
                    (dbRule =>
                    {
                        dbRule.NameUi = rule.NameUi;
                        dbRule.DescriptionUi = rule.DescriptionUi;
                        dbRule.RuleDescription = rule.RuleDescription;
                        dbRule.IsEnabled = rule.IsEnabled;
                    }),
                    new List<string> { "NameUi", "DescriptionUi", "RuleDescription", "IsEnabled" });
            });
                
        }

        public ActionResult UserStep(long id)
        {
            return AjaxResult("UserStep", Provider.RuleProvider.GetById(id));
        }

        [HttpPost]
        public ActionResult UserStep(Rule rule, long id, WizardAction actionu, WizardStep? stepJump)
        {
            return SafeAction(() =>
            {
                return WizardActions(rule,
                    id,
                    actionu,
                    WizardStep.User,
                    stepJump,
                    (dbRule =>
                    {
                        // The User step edits just one field.
                        dbRule.IsForAllUsers = rule.IsForAllUsers;
                    }),
                    new List<string> { "IsForAllUsers" });
            });
        }

        [ValidateInput(false)]
        public ActionResult DirectionStep(long id)
        {
            return AjaxResult("DirectionStep", Provider.RuleProvider.GetById(id));
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult DirectionStep(Rule rule, long id, WizardAction actionu, WizardStep? stepJump)
        {
            return SafeAction(() =>
            {
                return WizardActions(rule,
                    id,
                    actionu,
                    WizardStep.Direction,
                    stepJump,
                    (dbRule =>
                    {
                        dbRule.HasDirection = rule.HasDirection;
                        dbRule.Direction = rule.Direction;
                    }),
                    new List<string> { "HasDirection", "Direction" },
                    (rul =>
                    {
                        // Turning direction on without choosing one adds an error. It runs after
                        // the ModelState filter, so its "directionError" key survives even though
                        // it is not in the field list, and the step re-renders.
                        if (rul.Direction == RuleDirection.None && rul.HasDirection.ToBool())
                        {
                            this.ModelState.AddModelError("directionError", "{DirectionNotSpecified}");
                        }
                    }));
            });

            
        }

        public ActionResult ConditionStep(long id, ConditionType? selectedCondition)
        {
            Rule rule = Provider.RuleProvider.GetById(id);

            // When a condition type is preselected, for example after a jump from the exception
            // step, the first non-exception condition of that type is handed to the view for
            // editing. Here the match is on item.Type.
            if (selectedCondition != null)
                ViewData["condition"] = Provider.RuleConditionProvider.GetByRuleId(id)
                    .Where(item => item.Type == (ConditionType)selectedCondition && !item.IsException.ToBool())
                    .FirstOrDefault();

            ViewData["conditions"] = rule.GetEnabledConditions();
            return AjaxResult("ConditionStep", rule);
        }

        public ActionResult ExceptionStep(long id, ConditionType? selectedCondition)
        {
            Rule rule = Provider.RuleProvider.GetById(id);

            // Same as ConditionStep, but it picks the condition of that type flagged as an
            // exception.
            if (selectedCondition != null)
                ViewData["condition"] = Provider.RuleConditionProvider.GetByRuleId(id)
                    .Where(item => item.Type == (ConditionType)selectedCondition && item.IsException.ToBool())
                    .FirstOrDefault();

            ViewData["conditions"] = rule.GetEnabledExceptions();
            return AjaxResult("ExceptionStep", rule);
        }

        [HttpPost]
        public ActionResult ConditionStep(Rule rule, long id, WizardAction actionu, ConditionType? selectedCondition, ConditionType? conditionJump, ConditionAction? conditionAction, WizardStep? stepJump, bool wasJustEnabled, bool isEditPressed = false)
        {
            return SafeAction(() =>
            {
                // Set only when a single condition was acted on; otherwise the wizard's navigation
                // result is returned.
                ActionResult ret = null;
                // A click on a condition arrives as action Current with selectedCondition set;
                // ConditionAction handles it before the step's own fields are saved.
                if (selectedCondition != null && actionu == WizardAction.Current)
                    ret = ConditionAction(rule, id, (ConditionType)selectedCondition, conditionAction, isEditPressed, true, wasJustEnabled);

                // WizardActions always runs, so HasCondition and ConditionMode are saved even when
                // a condition result is returned instead.
                ActionResult nextStep = WizardActions(rule,
                    id,
                    actionu,
                    WizardStep.Condition,
                    stepJump,
                    (dbRule =>
                    {
                        dbRule.HasCondition = rule.HasCondition;
                        dbRule.ConditionMode = rule.ConditionMode;
                    }),
                    new List<string> { "HasCondition", "ConditionMode" });

                // A jump to a condition: if the target is the exception step, redirect there with
                // selectedCondition so its GET opens it. Otherwise open it here with isEditPressed
                // true, so an enabled condition is shown rather than switched off.
                if (conditionJump != null && actionu == WizardAction.Jump)
                {
                    if (stepJump.Value == WizardStep.Exception)
                        return RedirectToMftRoute(WizardStepExtension.StepToAction((WizardStep)stepJump, WizardAction.Current), id, "selectedCondition", conditionJump.ToString());
                    ret = ConditionAction(rule, id, (ConditionType)conditionJump, conditionAction, true, true, false);
                }
                // Reloads ViewData from the database after WizardActions has overwritten
                // ViewData["conditions"]. The type comes from selectedCondition, or from
                // conditionJump when none was posted.
                if (ret != null)
                    SetConditionViewdata(id, (ConditionType)(selectedCondition ?? conditionJump), true);
                // A condition result takes priority over the step navigation.
                return ret ?? nextStep;
            });

        }

        /// <summary>
        /// Mirror of the ConditionStep POST with isCondition false, so it edits the exception set
        /// and jumps back to the condition step.
        /// </summary>
        [HttpPost]
        public ActionResult ExceptionStep(Rule rule, long id, WizardAction actionu, ConditionType? selectedCondition, ConditionType? conditionJump, ConditionAction? conditionAction, WizardStep? stepJump, bool wasJustEnabled, bool isEditPressed = false)
        {
            return SafeAction(() =>
            {
                ActionResult ret = null;
                if (selectedCondition != null && actionu == WizardAction.Current)
                    ret = ConditionAction(rule, id, (ConditionType)selectedCondition, conditionAction, isEditPressed, false, wasJustEnabled);

                ActionResult nextStep = WizardActions(rule,
                    id,
                    actionu,
                    WizardStep.Exception,
                    stepJump,
                    (dbRule =>
                    {
                        dbRule.HasException = rule.HasException;
                        dbRule.ExceptionMode = rule.ExceptionMode;
                    }),
                    new List<string> { "HasException", "ExceptionMode" });
                if (conditionJump != null && actionu == WizardAction.Jump)
                {
                    if (stepJump.Value == WizardStep.Condition)
                        return RedirectToMftRoute(WizardStepExtension.StepToAction((WizardStep)stepJump, WizardAction.Current), id, "selectedCondition", conditionJump.ToString());
                    ret = ConditionAction(rule, id, (ConditionType)conditionJump, conditionAction, true, false, false);
                }

                if (ret != null)
                    SetConditionViewdata(id, (ConditionType)(selectedCondition ?? conditionJump), false);
                return ret ?? nextStep;
            });
        }

        /// <summary>
        /// Picks the first condition of the given type on the matching side: with isCondition true
        /// it needs IsException No, with false it needs Yes. It then re-renders the condition or
        /// exception step for the stored rule.
        /// </summary>
        private ActionResult SetConditionViewdata(long id, ConditionType conditionType, bool isCondition)
        {
            Rule rule = Provider.RuleProvider.GetById(id);
            var condition = Provider.RuleConditionProvider.GetByRuleId(id).Where(
                cond => cond.ConditionSettings.GetConditionType() == conditionType
                        && cond.IsException.ToBool() == !isCondition).FirstOrDefault();
            ViewData["condition"] = condition;
            ViewData["conditions"] = isCondition ? rule.GetEnabledConditions() : rule.GetEnabledExceptions();
            return AjaxResult((isCondition ? WizardStep.Condition : WizardStep.Exception).StepToAction(WizardAction.Current), rule);
        }

        private ActionResult ConditionAction(
            Rule rule, long id, ConditionType conditionType, ConditionAction? conditionAction,
            bool isEditPressed, bool isCondition, bool wasJustEnabled)
        {
            // Works on the stored rule loaded again by id; its Update calls below save it after
            // each condition change.
            var ruleDisplay = Provider.RuleProvider.GetById(id);
            ruleDisplay.TenantDomain = Domain;
            // Only the first condition of this type on this side is considered.
            RuleCondition condition = (Provider.RuleConditionProvider).GetByRuleId(id)
                .Where(cond => cond.ConditionSettings.GetConditionType() == conditionType
                                && cond.IsException.ToBool() == !isCondition)
                .FirstOrDefault();
            if (condition != null)
            {
                // No conditionAction means a plain click on the condition. An enabled one is
                // switched off and the step redirects, unless Edit was pressed, in which case it
                // falls through to the editor. A disabled one is switched on and its editor opens.
                if (conditionAction == null)
                {
                    if (condition.IsEnabled.ToBool())
                    {
                        if (!isEditPressed) //Desactivo
                        {
                            condition.IsEnabled = YesNoByte.No;
                            condition.Update();
                            ruleDisplay.Update();
                            return RedirectToMftRoute((isCondition ? WizardStep.Condition : WizardStep.Exception).StepToAction(WizardAction.Current), id);
                        }
                    }
                    else
                    {
                        condition.IsEnabled = YesNoByte.Yes;
                        // justEnabled tells the view this condition was switched on in this visit,
                        // so a later Cancel can switch it off again.
                        ViewData["justEnabled"] = true;
                        condition.Update();
                        ruleDisplay.Update();
                    }
                }
                else
                {
                    if (conditionAction == Helpers.ConditionAction.Save)
                    {
                        // The settings read their values from the posted form. On success they are
                        // saved and the step redirects; on failure the editor stays open.
                        bool isUpdated = condition.ConditionSettings.Update(Request.Form);
                        if (isUpdated)
                        {
                            condition.Update();
                            ruleDisplay.Update();
                            return RedirectToMftRoute((isCondition ? WizardStep.Condition : WizardStep.Exception).StepToAction(WizardAction.Current), id);
                        }
                        else
                        {
                            // This ModelState key is not in either step's field list, so
                            // FilterValidationFields in WizardActions removes it and the step is
                            // not blocked. The message reaches the view through ViewData["error"],
                            // which falls back to "{InvalidValue}" when there is no message.
                            ModelState.AddModelError("error", condition.ConditionSettings.ValidationMessage);
                            ViewData["error"] = condition.ConditionSettings.ValidationMessage ?? "{InvalidValue}";
                            // The flag is kept so a Cancel after a failed save still knows the
                            // condition was only just enabled.
                            ViewData["justEnabled"] = wasJustEnabled;
                        }
                    }
                    else if (conditionAction == Helpers.ConditionAction.Cancel)
                    {
                        // Cancel switches off only a condition enabled during this edit; one that
                        // was already active stays as it was.
                        if (wasJustEnabled)
                        {
                            condition.IsEnabled = YesNoByte.No;
                            condition.Update();
                            ruleDisplay.Update();
                        }
                        return RedirectToMftRoute((isCondition ? WizardStep.Condition : WizardStep.Exception).StepToAction(WizardAction.Current), id);
                    }
                
                }


            }
            else
            {
                // No record of this type exists yet, so one is created enabled, with IsException
                // Yes only on the exception side. justEnabled is set so Cancel switches it off
                // again.
                condition = Provider.RuleConditionProvider.Create(id, 0, isCondition ? YesNoByte.No: YesNoByte.Yes, conditionType, string.Empty, YesNoByte.Yes);
                condition.Insert(false);
                ruleDisplay.Update();
                ViewData["justEnabled"] = true;
            }
            // Any branch that did not redirect ends in the editor view for this condition.
            return SetConditionViewdata(id, conditionType, isCondition);
        }

        public ActionResult ActionStep(long id)
        {
            // Unlike the other GET steps, this one runs inside SafeAction.
            return SafeAction(() => AjaxResult("ActionStep", Provider.RuleProvider.GetById(id)));
        }

        [HttpPost]
        public ActionResult ActionStep(Rule rule, long id, WizardAction actionu, WizardStep? stepJump)
        {
            return SafeAction(() =>
            {
                return WizardActions(rule,
                    id,
                    actionu,
                    WizardStep.Action,
                    stepJump,
                    (dbRule =>
                    {
                        dbRule.AuthenticationMode = rule.AuthenticationMode;
                        dbRule.DownloadNotificationMode = rule.DownloadNotificationMode;
                        dbRule.IsFailNotificationEnabled = rule.IsFailNotificationEnabled;
                        dbRule.IsSuccessNotificationEnabled = rule.IsSuccessNotificationEnabled;
                        dbRule.ExpirationDaysUi = rule.ExpirationDaysUi;
                        dbRule.MaxDownloadsUi = rule.MaxDownloadsUi;
                        dbRule.AttachmentType = rule.AttachmentType;
                    }),
                    new List<string> { "AuthenticationMode", "DownloadNotificationMode", "IsFailNotificationEnabled", "IsSuccessNotificationEnabled", "ExpirationDaysUi", "MaxDownloadsUi", "AttachmentType" });
            });
        }

        /// <summary>
        /// Shared flow for every step's POST. Note the order: discard check, copy the step's
        /// fields, filter ModelState, custom validation, condition checks, then save and navigate,
        /// or re-render on errors.
        /// </summary>
        protected ActionResult WizardActions(Rule rule,
            long id,
            WizardAction action,
            WizardStep step,
            WizardStep? stepJump,
            Action<Rule> updateFields,
            List<string> validationFields,
            Action<Rule> customValidation = null)
        {
            // The stored temporary record is what gets changed; the posted rule only supplies
            // values through updateFields and the HasCondition and HasException flags.
            Rule ruleDisplay = Provider.RuleProvider.GetById(id);
            // Discarding, or an id with no record, returns to the rule list and deletes the
            // temporary record if there is one.
            if (action == WizardAction.DiscardChanges || ruleDisplay == null)
            {
                if (ruleDisplay != null)
                    ruleDisplay.DeleteWithConditions(); //Borro la temporal porque se descarto
                return AjaxGetResult("Rule");
            }
            ruleDisplay.TenantDomain = Domain + Company;
            updateFields(ruleDisplay);
            FilterValidationFields(validationFields);
            // Custom validation runs after filtering, so the errors it adds are kept.
            if (customValidation != null)
                customValidation(ruleDisplay);

            //ABM de condiciones. Si no hay ninguna activa no me deja seguir y muestro un error
            if (step == WizardStep.Condition)
            {
                // Leaving the condition step by any action other than Current, with conditions
                // switched on but none enabled, is an error. Current stays on the step, so the
                // user can still add conditions.
                var conds = ruleDisplay.GetEnabledConditions();
                if (action != WizardAction.Current && rule.HasCondition.ToBool() && conds.Count == 0)
                    ModelState.AddModelError("conditionsError", Localization.Rules.ContitionsEnabledButNotSpecified);
                ViewData["conditions"] = conds;
            }
            else if (step == WizardStep.Exception)
            {
                // Same check for exceptions.
                var conds = ruleDisplay.GetEnabledExceptions();
                if (action != WizardAction.Current && rule.HasException.ToBool() && conds.Count == 0)
                    ModelState.AddModelError("conditionsError", Localization.Rules.ExceptionsEnabledButNotSpecified);
                ViewData["conditions"] = conds;
            }

            if (ModelState.IsValid)
            {
                // The record is saved only when valid; otherwise its changes exist only in the
                // view that is rendered.
                ruleDisplay.Update();
                if (action == WizardAction.Save || action == WizardAction.UpdateAndClose)
                {
                    // Save and UpdateAndClose both finish the wizard by calling
                    // CreateOrUpdateTempRule, then return to the list.
                    ruleDisplay.CreateOrUpdateTempRule();
                    return AjaxGetResult("Rule");
                }
                else if (action == WizardAction.Jump && stepJump != null)
                {
                    // A jump passes on the posted conditionJump, or an empty string, so the target
                    // step can open that condition.
                    return RedirectToMftRoute(step.JumpToStep((WizardStep)stepJump), id, "selectedCondition", Request.Form["conditionJump"] ?? "");
                }
                // Any other action goes to the route StepToAction gives for this step and action.
                return RedirectToMftRoute((step).StepToAction(action), id);
            }
            else
            {
                // On errors the description is recomputed for the unsaved record before the
                // current step is shown again.
                ruleDisplay.RecomputeRuleDescription();
                return AjaxResult(step.CurrentAction(), ruleDisplay);
            }
        }
 
        [GridAction]
        public ActionResult ListingAjax()
        {
            // Only rules that are not temporary are listed, so wizard copies stay hidden.
            var rules = (Provider).RuleProvider.GetByIsTemporary(YesNoByte.No);
            var rulesSortedByName = rules.OrderBy(rule => rule.OrderId);
            // The rules are sorted by OrderId and turned into a localized snapshot with the
            // current Localization before being wrapped for the grid.
            var localizedRules = LocalizedObjectFactory<LocalizedRule>.TakeLocalizedSnapshotFrom(rulesSortedByName.ToList(), Localization);

            return View(new GridModel(localizedRules));
        }
    }
}
