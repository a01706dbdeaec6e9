/*
 * Reads the rule table "mftRule" through the DataTable base class with caching turned off, and
 * turns each stored record into a Rule object. The Rules property walks the rows in the order of
 * the "ORDER" index and casts each named column into the matching typed argument of the Rule
 * constructor. Rule is a plain value holder: every value except Id can be changed after creation,
 * but nothing in this class writes those changes back to the table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentStorage
{
    /// <summary>
    /// Classe pour la gestion de la table règle.
    /// </summary>
    public class TableRules : DataTable
    {
        #region Constructor

        /// <summary>
        /// Constructeur
        /// </summary>
        public TableRules(IDataSession ds)
            : base(ds, "mftRule", DataTableCacheEnum.None)
		{
		}

		#endregion

        #region Properties

        /// <summary>
        /// Liste des règles.
        /// </summary>
        public List<Rule> Rules
        {
            // Each read of this getter queries the table again and builds new Rule objects, so
            // callers that use the list several times should keep the returned list rather than
            // reading the property repeatedly.
            get
            {
                List<Rule> result = new List<Rule>();
                // Rows arrive in the order of the index named "ORDER", so the list comes out in
                // that order; an empty table gives an empty list.
                foreach (IDictionary<string, object> record in this.GetRowsByIndex("ORDER"))
                {
                    // Each cast unboxes the stored object, so a column must hold exactly the cast
                    // type: "type", "direction" and "primaryAction" must hold a short, which is
                    // then converted to its enum. A null in an int, short or bool column throws
                    // instead of giving a default. The columns conditionAnd and exceptionAnd are
                    // turned into operators, true giving AND and false giving OR. The primary
                    // action data description is not read from the row, so it is passed as an
                    // empty string.
                    Rule rule = new Rule(
                        (int)record["ruleId"], 
                        (int)record["orderId"],
                        (string)record["name"],
                        (string)record["description"],
                        (string)record["ruleDescription"],
                        (RuleTypeEnum)(short)record["type"],
                        (bool)record["enable"],
                        (bool)record["procNext"],
                        (bool)record["allUsers"],
                        (bool)record["hasUserExclude"],
                        (RuleDirectionEnum)(short)record["direction"],
                        (bool)record["hasCondition"],
                        (bool)record["conditionAnd"] ? RuleConditionOperatorEnum.AND : RuleConditionOperatorEnum.OR,
                        (bool)record["hasException"],
                        (bool)record["exceptionAnd"] ? RuleConditionOperatorEnum.AND : RuleConditionOperatorEnum.OR,
                        (RulePrimaryActionEnum)(short)record["primaryAction"],
                        (string)record["primaryActionData"],
                        "",
                        (bool)record["hasSecondaryAction"],
                        (bool)record["Log"]
                        );

                    result.Add(rule);
                }

                // The list and its rules are new objects, so editing them leaves the stored rows
                // unchanged.
                return result;
            }
        }

        #endregion

        #region Class Rules

        /// <summary>
        /// Class rule.
        /// </summary>
        public class Rule
        {
            #region Attributs

            /// <summary>
            /// The only field with no setter; it is fixed by the constructor.
            /// </summary>
            private Int32 _id;
            
            /// <summary>
            /// Holds the "orderId" column; the list order comes from the "ORDER" index, not from
            /// sorting on this value here.
            /// </summary>
            private Int32 _orderId;
            
            private String _name;
            
            private String _description;

            /// <summary>
            /// Filled from the "ruleDescription" column, separate from _description, which comes
            /// from the "description" column.
            /// </summary>
            private String _ruleDescription;
            
            private RuleTypeEnum _type;
            
            private Boolean _enabled;
            
            private Boolean _processNext;
            
            /// <summary>
            /// Filled from the "allUsers" column; _hasUserExclude is stored beside it as its own
            /// flag.
            /// </summary>
            private Boolean _allUsers;

            private Boolean _hasUserExclude;

            private RuleDirectionEnum _direction;
            
            /// <summary>
            /// Derived from the boolean "conditionAnd" column rather than stored as an operator
            /// value.
            /// </summary>
            private RuleConditionOperatorEnum _conditionOperator;

            private Boolean _hasConditions;
            
            /// <summary>
            /// Derived from the boolean "exceptionAnd" column, in the same way as
            /// _conditionOperator.
            /// </summary>
            private RuleConditionOperatorEnum _exceptionOperator;
            
            private Boolean _hasExceptions;
            
            private RulePrimaryActionEnum _primaryAction;
            
            private String _primaryActionData;

            /// <summary>
            /// Always an empty string for rules built by the Rules getter; only the setter can give
            /// it another value.
            /// </summary>
            private String _primaryActionDataDescription;

            private Boolean _hasSecondaryActions;

            /// <summary>
            /// Filled from the column keyed "Log", the only key starting with a capital letter.
            /// </summary>
            private Boolean _log;

            #endregion

            #region Constructeur

            /// <summary>
            /// Constructeur.
            /// </summary>
            public Rule(Int32 id, Int32 orderId, String name, String description, String ruleDescription, RuleTypeEnum type, 
                Boolean enabled, Boolean processNext,
                Boolean allUsers, Boolean hasUserExclude, RuleDirectionEnum direction,
                Boolean hasConditions, RuleConditionOperatorEnum conditionOperator, 
                Boolean hasExceptions, RuleConditionOperatorEnum exceptionOperator,
                RulePrimaryActionEnum primaryAction, String primaryActionData, string primaryActionDataDescription,
                Boolean hasSecondaryActions, Boolean log
            )
            {
                // The assignments follow a different order from the parameter list, and Rules
                // passes its values by position. When adding or moving a parameter, check both
                // places: for example hasUserExclude is the 10th argument but is assigned near the
                // end.
                this._id = id;
                this._orderId = orderId;
                this._name = name;
                this._description = description;
                this._ruleDescription = ruleDescription;
                this._type = type;
                this._enabled = enabled;
                this._processNext = processNext;
                this._allUsers = allUsers;
                this._direction = direction;
                this._hasConditions = hasConditions;
                this._conditionOperator = conditionOperator;
                this._hasExceptions = hasExceptions;
                this._exceptionOperator = exceptionOperator;
                this._primaryAction = primaryAction;
                this._primaryActionData = primaryActionData;
                this._primaryActionDataDescription = primaryActionDataDescription;
                this._hasSecondaryActions = hasSecondaryActions;
                this._hasUserExclude = hasUserExclude;
                this._log = log;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Id.
            /// </summary>
            public Int32 Id { get { return _id; } }

            /// <summary>
            /// OrderId.
            /// </summary>
            public Int32 OrderId
            {
                get { return _orderId; }
                // The new value stays in this object only; the stored row keeps its old order.
                set { _orderId = value; }
            }

            /// <summary>
            /// Name.
            /// </summary>
            public String Name
            {
                get { return _name; }
                set { _name = value; }
            }

            /// <summary>
            /// Description.
            /// </summary>
            public String Description
            {
                get { return _description; }
                set { _description = value; }
            }

            /// <summary>
            /// RuleDescription.
            /// </summary>
            public String RuleDescription
            {
                get { return _ruleDescription; }
                set { _ruleDescription = value; }
            }

            /// <summary>
            /// Type.
            /// </summary>
            public RuleTypeEnum Type
            {
                get { return _type; }
                // Takes any RuleTypeEnum value; the getter above builds it from a short stored in
                // the "type" column.
                set { _type = value; }
            }

            /// <summary>
            /// Enabled.
            /// </summary>
            public Boolean Enabled
            {
                get { return _enabled; }
                set { _enabled = value; }
            }

            /// <summary>
            /// ProcessNext.
            /// </summary>
            public Boolean ProcessNext
            {
                get { return _processNext; }
                set { _processNext = value; }
            }

            /// <summary>
            /// AllUsers.
            /// </summary>
            public Boolean AllUsers
            {
                get { return _allUsers; }
                set { _allUsers = value; }
            }

            /// <summary>
            /// HasUserExclude.
            /// </summary>
            public Boolean HasUserExclude
            {
                get { return _hasUserExclude; }
                set { _hasUserExclude = value; }
            }

            /// <summary>
            /// Direction.
            /// </summary>
            public RuleDirectionEnum Direction
            {
                get { return _direction; }
                // Built from a short stored in the "direction" column when the rule is read.
                set { _direction = value; }
            }

            /// <summary>
            /// HasConditions.
            /// </summary>
            public Boolean HasConditions
            {
                get { return _hasConditions; }
                // Kept separate from ConditionOperator, which holds AND or OR whatever this flag
                // says.
                set { _hasConditions = value; }
            }

            /// <summary>
            /// ConditionOperator.
            /// </summary>
            public RuleConditionOperatorEnum ConditionOperator
            {
                get { return _conditionOperator; }
                set { _conditionOperator = value; }
            }

            /// <summary>
            /// HasExceptions.
            /// </summary>
            public Boolean HasExceptions
            {
                get { return _hasExceptions; }
                // Kept separate from ExceptionOperator, which holds AND or OR whatever this flag
                // says.
                set { _hasExceptions = value; }
            }

            /// <summary>
            /// ExceptionOperator.
            /// </summary>
            public RuleConditionOperatorEnum ExceptionOperator
            {
                get { return _exceptionOperator; }
                set { _exceptionOperator = value; }
            }

            /// <summary>
            /// PrimaryAction.
            /// </summary>
            public RulePrimaryActionEnum PrimaryAction
            {
                get { return _primaryAction; }
                // Built from a short stored in the "primaryAction" column when the rule is read.
                set { _primaryAction = value; }
            }

            /// <summary>
            /// PrimaryActionData.
            /// </summary>
            public String PrimaryActionData
            {
                get { return _primaryActionData; }
                // Read as text from the "primaryActionData" column with no check on its content.
                set { _primaryActionData = value; }
            }

            /// <summary>
            /// PrimaryActionDataDescription.
            /// </summary>
            public String PrimaryActionDataDescription
            {
                get { return _primaryActionDataDescription; }
                // Empty for rules read through Rules until a caller sets it.
                set { _primaryActionDataDescription = value; }
            }

            /// <summary>
            /// HasSecondaryActions.
            /// </summary>
            public Boolean HasSecondaryActions
            {
                get { return _hasSecondaryActions; }
                // Only a flag read from "hasSecondaryAction"; no secondary action data is kept in
                // this class.
                set { _hasSecondaryActions = value; }
            }

            /// <summary>
            /// Log.
            /// </summary>
            public Boolean Log
            {
                get { return _log; }
                // Changes only this object, like every other setter here.
                set { _log = value; }
            }

            #endregion
        }

        #endregion
    }
}
