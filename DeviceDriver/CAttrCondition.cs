using System;

namespace DeviceDriver
{
	/// <summary>
	/// Base class of the attributes that hold a condition on other variables (handling, validity).
	/// The condition compares the values of two variables (enumValueComparison), a variable's
	/// value with a list of values, or combines two variables as booleans (enumLogicComparison).
	/// The operands are kept by TLO id and read through the attribute's dataset when the condition
	/// is evaluated, so a copied dataset evaluates its own variables. An attribute without a
	/// condition, or without a dataset, holds.
	/// </summary>
	public abstract class CAttrCondition : CAttr
	{
		#region Members
		private enum enumConditionKind
		{
			None,
			Value,
			ValueList,
			Logic
		}

		private readonly enumConditionKind _enKind = enumConditionKind.None;
		private readonly short _shTloIdA = 0;
		private readonly short _shTloIdB = 0;
		private readonly enumValueComparison _enValueComparison = enumValueComparison.enEqual;
		private readonly enumLogicComparison _enLogicComparison = enumLogicComparison.enAnd;
		private readonly long[] _alValues = null;
		private bool? _bLastState = null;
		private bool _bEvaluating = false;
		#endregion

		#region Construction

		/// <summary>
		/// An attribute without a condition.
		/// </summary>
		protected CAttrCondition(short shAttributeTypeId) : base(shAttributeTypeId)
		{
		}

		/// <summary>
		/// Compares the values of the variables a and b.
		/// </summary>
		protected CAttrCondition(short shAttributeTypeId, CTLOvariable a, enumValueComparison enComparison, CTLOvariable b) : base(shAttributeTypeId)
		{
			_enKind = enumConditionKind.Value;
			_shTloIdA = TloIdOf(a);
			_enValueComparison = enComparison;
			_shTloIdB = TloIdOf(b);
		}

		/// <summary>
		/// Compares the value of the variable a with the values: enEqual holds when it is one of
		/// them, enUnequal when it is none of them.
		/// </summary>
		protected CAttrCondition(short shAttributeTypeId, CTLOvariable a, enumValueComparison enComparison, long[] alValues) : base(shAttributeTypeId)
		{
			_enKind = enumConditionKind.ValueList;
			_shTloIdA = TloIdOf(a);
			_enValueComparison = enComparison;
			_alValues = alValues == null ? new long[0] : (long[])alValues.Clone();
		}

		/// <summary>
		/// Combines the variables a and b as booleans (enNot: not a).
		/// </summary>
		protected CAttrCondition(short shAttributeTypeId, CTLOvariable a, enumLogicComparison enOperation, CTLOvariable b) : base(shAttributeTypeId)
		{
			_enKind = enumConditionKind.Logic;
			_shTloIdA = TloIdOf(a);
			_enLogicComparison = enOperation;
			_shTloIdB = TloIdOf(b);
		}

		protected CAttrCondition(CAttrCondition src) : base(src)
		{
			_enKind = src._enKind;
			_shTloIdA = src._shTloIdA;
			_shTloIdB = src._shTloIdB;
			_enValueComparison = src._enValueComparison;
			_enLogicComparison = src._enLogicComparison;
			_alValues = src._alValues;
		}

		private static short TloIdOf(CTLOvariable tlo)
		{
			return tlo == null ? (short)0 : tlo.TloId;
		}

		#endregion

		#region Evaluation

		public bool HasCondition
		{
			get { return _enKind != enumConditionKind.None; }
		}

		/// <summary>
		/// True while the condition holds; true for an attribute without a condition or dataset.
		/// </summary>
		protected bool ConditionHolds
		{
			get
			{
				CDataSetBase ds = DataSet;
				if (_enKind == enumConditionKind.None || ds == null)
				{
					return true;
				}
				// A condition that reaches itself through its operands does not hold.
				if (_bEvaluating)
				{
					return false;
				}
				_bEvaluating = true;
				try
				{
					return Evaluate(ds);
				}
				finally
				{
					_bEvaluating = false;
				}
			}
		}

		private bool Evaluate(CDataSetBase ds)
		{
			switch (_enKind)
			{
				case enumConditionKind.Value:
					{
						bool bEqual = ValueOf(ds, _shTloIdA) == ValueOf(ds, _shTloIdB);
						return _enValueComparison == enumValueComparison.enEqual ? bEqual : !bEqual;
					}
				case enumConditionKind.ValueList:
					{
						bool bFound = Array.IndexOf(_alValues, ValueOf(ds, _shTloIdA)) >= 0;
						return _enValueComparison == enumValueComparison.enEqual ? bFound : !bFound;
					}
				default:
					{
						bool a = IsTrue(ds, _shTloIdA);
						bool b = IsTrue(ds, _shTloIdB);
						switch (_enLogicComparison)
						{
							case enumLogicComparison.enAnd:
								return a && b;
							case enumLogicComparison.enNand:
								return !(a && b);
							case enumLogicComparison.enOr:
								return a || b;
							case enumLogicComparison.enNor:
								return !(a || b);
							case enumLogicComparison.enXor:
								return a != b;
							default:
								return !a;
						}
					}
			}
		}

		/// <summary>
		/// The state that observers see: the condition; derived classes may add to it.
		/// </summary>
		protected virtual bool State
		{
			get { return ConditionHolds; }
		}

		public override bool DependsOn(short shTloId)
		{
			return _enKind != enumConditionKind.None && shTloId != 0 && (shTloId == _shTloIdA || shTloId == _shTloIdB);
		}

		/// <summary>
		/// Re-evaluates the state; when it changed, the conditions built on this TLO are
		/// recalculated in turn.
		/// </summary>
		protected override bool Handle_Recalc()
		{
			bool bState = State;
			bool bChanged = _bLastState != bState;
			_bLastState = bState;
			if (bChanged && DataSet != null)
			{
				DataSet.RecalcDependents(TloId);
			}
			return bChanged;
		}

		#endregion

		#region Operands

		/// <summary>
		/// The value of the variable as a number; 0 for a TLO without value.
		/// </summary>
		private static long ValueOf(CDataSetBase ds, short shTloId)
		{
			CAttrVarValue value = ds.GetAttrVarValue(shTloId);
			return value == null ? 0 : ValueAsLong(value);
		}

		/// <summary>
		/// The variable as a boolean: a variable with a validity gives its validity (a termination
		/// setting combined with "setting is dipswitch" means: the setting applies and is
		/// dipswitch); else one that only holds a handling gives its handling's condition; else a
		/// variable with a value is true when the value isn't 0.
		/// </summary>
		private static bool IsTrue(CDataSetBase ds, short shTloId)
		{
			CTLO tlo = ds.GetTlo(shTloId);
			if (tlo == null)
			{
				return false;
			}
			CAttrVarValidity validity = tlo.GetAttr((short)Types.eAttributeTypeId.varValidity) as CAttrVarValidity;
			if (validity != null)
			{
				return validity.IsValid;
			}
			CAttrVarValue value = tlo.GetAttr((short)Types.eAttributeTypeId.varValue) as CAttrVarValue;
			if (value != null)
			{
				return ValueAsLong(value) != 0;
			}
			CAttrVarHandling handling = tlo.GetAttr((short)Types.eAttributeTypeId.varHandling) as CAttrVarHandling;
			return handling != null && handling.IsWritable;
		}

		/// <summary>
		/// A value as a number: numbers as they are (floating point values cut to whole numbers),
		/// anything else from its device encoding, high byte first.
		/// </summary>
		internal static long ValueAsLong(CAttrVarValue value)
		{
			object o = value.GetValueAnyType();
			if (o is bool)
			{
				return (bool)o ? 1 : 0;
			}
			if (o is ulong)
			{
				return unchecked((long)(ulong)o);
			}
			if (o is float || o is double || o is decimal)
			{
				double d = Convert.ToDouble(o);
				if (double.IsNaN(d))
				{
					return 0;
				}
				return d >= long.MaxValue ? long.MaxValue : d <= long.MinValue ? long.MinValue : (long)d;
			}
			if (o is byte || o is sbyte || o is short || o is ushort || o is int || o is uint || o is long || o is Enum)
			{
				return Convert.ToInt64(o);
			}
			long lRet = 0;
			byte[] abValue = value.ByteArrayValue;
			if (abValue != null)
			{
				foreach (byte b in abValue)
				{
					lRet = (lRet << 8) | b;
				}
			}
			return lRet;
		}

		#endregion
	}
}
