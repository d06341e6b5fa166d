/*
 * Computes game stat numbers: per-level base stats for generals, their final stats after
 * enhancement and boosts, troop stats scaled by general stats, squad power scores, and equipment
 * properties read from the GDSKit tables. Every "round up to int" in the double-based formulas
 * goes through CeilToInt, which is built on hand-written floor, ceil and modf functions that work
 * on the IEEE 754 bit layout. The equipment helpers instead use Unity's float Mathf. The class
 * holds no mutable state, so calls can be made in any order.
 */
using UnityEngine;

public class HardcodeGameFormula : IGameFormula
{
	/// <summary>
	/// mask is the 11-bit exponent field of an IEEE 754 double, shift (52) is the mantissa width,
	/// and bias is the exponent bias.
	/// </summary>
	private const int mask = 0x7FF;
    private const int shift = 64 - 11 - 1;
    private const int bias = 1023;
	public HardcodeGameFormula()
	{

	}

	private int CeilToInt(double d)
	{
		// Convert.ToInt32 throws OverflowException for NaN, infinities or results outside the int
		// range; for finite results the value is already integral, so nothing else is rounded
		// away.
		return System.Convert.ToInt32(ceil_golang(d));
	}

	private double ceil_golang(double f)
	{
		// Ceiling through floor of the negation, e.g. ceil(2.3) = -floor(-2.3) = -(-3) = 3.
		return -floor_golang(-f);
	}

	private double floor_golang(double f)
	{
		// Zero (either sign), NaN and infinities come back unchanged, which also keeps modf away
		// from them.
		if (f == 0 || double.IsNaN(f) || double.IsInfinity(f))
			return f;

		// For negatives, the magnitude is truncated and one is added if anything fractional was
		// dropped, e.g. -2.3 gives modf(2.3) = 2 and 0.3, so 3, then -3.
		if (f < 0)
		{
			double integer = 0;
			double frac = 0;
			modf_golang(-f, out integer, out frac);
			if (frac != 0)
				integer += 1;
			return -integer;
		}

		double i = 0;
		double f2 = 0;
		modf_golang(f, out i, out f2);
		return i;
	}

	/// <summary>
	/// Splits f into an integer part and a fraction that both carry the sign of f.
	/// </summary>
	private void modf_golang(double f, out double integer, out double frac)
	{
		integer = frac = 0;
		if (f < 1)
		{
			// Negative input is handled by splitting the magnitude and negating both parts.
			if (f < 0)
			{
				double i = 0;
				double f2 = 0;
				modf_golang(-f, out i, out f2);
				integer = -i;
				frac = -f2;
			}
			else
			{
				integer = 0;
				frac = f;
			}
		}
		else
		{
			// For f >= 1 the unbiased exponent e is floor(log2 f), so the low 52 - e mantissa bits
			// hold the fraction. Example: 5.75 has e = 2, so clearing the low 50 bits leaves 5.0
			// and frac = 0.75. When e is 50 or more, f is taken as the integer part unchanged.
			long x = System.BitConverter.DoubleToInt64Bits(f);
			uint e = ((uint)(x >> shift) & mask) - bias;

			if (e < 50)
			{
				long i1 = ((long)1) << (int)(shift - e);
				long i = i1 - 1;
				x &= ~i;
			}

			integer = System.BitConverter.Int64BitsToDouble(x);
			frac = f - integer;
		}
	}
	/// <summary>
	/// Builds the stat level by level, each level adding ceil(multiplier * coefficient * step),
	/// where multiplier = quality * 0.1 + 0.5 and step = ceil(i / 5). Level 0 returns initial.
	/// Example: quality 5 (multiplier 1.0), coefficient 10, level 6: levels 1 to 5 each add 10, and
	/// level 6 adds 20, so the result is initial + 70.
	/// </summary>
	public int CalculateGeneralBaseAttack(int initial, double coefficient, int quality, int level)
	{
		Utils.Assert(level >= 0, string.Empty);
		int[] datas = new int[level + 1];
		datas[0] = initial;
		for (int i = 1; i <= level; ++i)
		{
			int value = CeilToInt((quality * 0.1 + 0.5) * coefficient * CeilToInt(i / 5.0));
			datas[i] = datas[i - 1] + value;
		}

		return datas[level];
	}

	public int CalculateGeneralBaseLife(int initial, double coefficient, int quality, int level)
	{
		Utils.Assert(level >= 0, string.Empty);
		int[] datas = new int[level + 1];
		datas[0] = initial;
		for (int i = 1; i <= level; ++i)
		{
			// The step here grows every level, e.g. i = 1 gives 3, i = 2 gives ceil(4.3) = 5, and
			// i = 3 gives ceil(5.6) = 6.
			int value = CeilToInt((quality * 0.1 + 0.5) * coefficient * CeilToInt(3.0 + (i - 1) * 1.3));
			datas[i] = datas[i - 1] + value;
		}

		return datas[level];
	}

	public int CalculateGeneralBaseDefence(int initial, double coefficient, int quality, int level)
	{
		Utils.Assert(level >= 0, string.Empty);
		int[] datas = new int[level + 1];
		datas[0] = initial;
		for (int i = 1; i <= level; ++i)
		{
			// The step rises only once every ten levels: it is 1 for levels 1 to 10 and 2 for
			// levels 11 to 20.
			int value = CeilToInt((quality * 0.1 + 0.5) * coefficient * CeilToInt(i / 10.0));
			datas[i] = datas[i - 1] + value;
		}

		return datas[level];
	}

	public int CalculateGeneralBaseLeadership(int initial, double coefficient, int quality, int level)
	{
		Utils.Assert(level >= 0, string.Empty);
		int[] datas = new int[level + 1];
		datas[0] = initial;
		for (int i = 1; i <= level; ++i)
		{
			int value = CeilToInt((quality * 0.1 + 0.5) * coefficient * CeilToInt(i / 5.6));
			datas[i] = datas[i - 1] + value;
		}

		return datas[level];
	}

	public double GeneralEnhanceNumber2Ratio(int enhance)
	{
		// Enhancement points become a ratio rounded to 4 decimals, e.g. 243 gives 0.5.
		return System.Math.Round(enhance / 486.0, 4);
	}

	public int CalculateGeneralFinalAttack(int baseValue, int evolveBoost, int enhance, double otherBoost)
	{
		// Example: base 100, evolve 20, enhance 243 and otherBoost 0 give ceil(120 * 1.5) = 180.
		return CeilToInt((baseValue + evolveBoost) * (1.0 + GeneralEnhanceNumber2Ratio(enhance) + otherBoost));
	}

	public int CalculateGeneralFinalLife(int baseValue, int evolveBoost, int enhance, double otherBoost)
	{
		return CeilToInt((baseValue + evolveBoost) * (1.0 + GeneralEnhanceNumber2Ratio(enhance) + otherBoost));
	}

	public int CalculateGeneralFinalDefence(int baseValue, int evolveBoost, int enhance, double otherBoost)
	{
		return CeilToInt((baseValue + evolveBoost) * (1.0 + GeneralEnhanceNumber2Ratio(enhance) + otherBoost));
	}

	public int CalculateGeneralFinalLeadership(int baseValue, int evolveBoost)
	{
		return baseValue + evolveBoost;
	}

	public int CalculateGeneralFinalEnhance(int initialValue, int baseValue, int evolveBoost)
	{
		return initialValue + baseValue + evolveBoost;
	}

	public double GeneralAttackNumber2Ratio(int attack, int level)
	{
		// The divisor grows by 0.5 per level above 1, so the same attack gives a smaller ratio at
		// higher levels; at level 1 the divisor is 1273.
		return System.Math.Round(attack / (1273.0 + (level - 1) * 0.5), 4);
	}

	public double GeneralLifeNumber2Ratio(int life, int level)
	{
		// The divisor is 17400 at level 1 and grows by 5 per level.
		return System.Math.Round(life / (17400.0 + (level - 1) * 5.0), 4);
	}

	public double GeneralDefenceNumber2Ratio(int defence, int level)
	{
		// Unlike attack and life, the defence ratio does not depend on the level.
		return System.Math.Round(defence / 1754.0, 4);
	}

	public int CalculateGeneralFinalCrit(int baseValue, int equipBoost)
	{
		return baseValue + equipBoost;
	}

	public int CalcuateGeneralFinalDodge(int baseValue, int equipBoost)
	{
		return baseValue + equipBoost;
	}

	public int CalcuateGeneralFinalHit(int baseValue, int equipBoost)
	{
		return baseValue + equipBoost;
	}

	public int CalcuateGeneralFinalImpale(int baseValue, int equipBoost)
	{
		return baseValue + equipBoost;
	}

	public double CalculateTroopFinalAttack(int baseValue, int generalAttack, int generalLevel, double generalSkillBoost, double buff)
	{
		return baseValue * (1 + GeneralAttackNumber2Ratio(generalAttack, generalLevel) + generalSkillBoost + buff);
	}

	public double CalculateTroopFinalLife(int baseValue, int generalLife, int generalLevel, double generalSkillBoost, double buff)
	{
		return baseValue * (1 + GeneralLifeNumber2Ratio(generalLife, generalLevel) + generalSkillBoost + buff);
	}

	public double CalculateTroopFinalDefence(int baseValue, int generalDefence, int generalLevel, double generalSkillBoost, double buff)
	{
		return baseValue * (1 + GeneralDefenceNumber2Ratio(generalDefence, generalLevel) + generalSkillBoost + buff);
	}

	public double CalculateTroopFinalAttackSpeed(int baseValue, int generalAttackSpeed, int generalLevel, double generalSkillBoost, double buff)
	{
		// Boosts divide the value, e.g. base 1000 with boosts totalling 0.25 gives 800.
		return baseValue / (1 + generalSkillBoost + buff);
	}

	public double CalculateTroopFinalRange(int baseValue, int generalRange, int generalLevel, double generalSkillBoost, double buff)
	{
		return baseValue * (1 + generalSkillBoost + buff);
	}

	public double CalculateTroopFinalHitRate(float baseValue, int generalHitRateI, double generalSkillBoost, double buff)
	{
		// The rating r maps to r / (1.5r + 3525), which rises toward 2/3 as r grows; r = 3525
		// gives 0.4. The same curve is used for dodge and crit.
		var hitRate = System.Math.Round(generalHitRateI / (generalHitRateI * 1.5 + 3525.0), 4);
		return baseValue + hitRate + generalSkillBoost + buff;
	}

	public double CalculateTroopFinalDodge(float baseValue, int generalDodgeRateI, double generalSkillBoost, double buff)
	{
		var dodgeRate = System.Math.Round(generalDodgeRateI / (generalDodgeRateI * 1.5 + 3525.0), 4);
		return baseValue + dodgeRate + generalSkillBoost + buff;
	}

	public double CalculateTroopFinalCrit(float baseValue, int generalCritRateI, double generalSkillBoost, double buff)
	{
		var critRate = System.Math.Round(generalCritRateI / (generalCritRateI * 1.5 + 3525.0), 4);
		return baseValue + critRate + generalSkillBoost + buff;
	}

	public double CalculateTroopFinalImpale(float baseValue, int generalImpaleRateI, double generalSkillBoost, double buff)
	{
		// The impale rating is added as a raw number, with no conversion to a ratio.
		return (double)baseValue + (double)generalImpaleRateI + generalSkillBoost + buff;
	}

	public double CalculateTroopFinalMoveSpeed(int baseValue, int generalMoveSpeed, int generalLevel, double generalSkillBoost, double buff)
	{
		return baseValue * (1 + generalSkillBoost + buff);
	}

	public int CalculateSquadPower1(int quantity, int generalLevel, double life, double attack, double defence, double attackSpeed, double moveSpeed, double range, double hit, double dodge, double crit, double impale, double modifier1, double modifier2)
	{
		// Damage reduction dr = d / (4d/3 + 150) rises toward 0.75, e.g. d = 150 gives 0.4286.
		// life / (1 - dr) turns life into effective life, and the second sum is an offence score.
		// An attackSpeed of 0 makes the result infinite, and the int conversion then throws.
		var dr = System.Math.Round(defence / (defence * 4.0 / 3.0 + 150.0), 4);
		var result = CeilToInt((range / 500.0) * modifier1 * ((life / (1 - dr)) * (1 + dodge) + 10 * attack * (1000.0 / attackSpeed) * (0.2 + hit) * (1 + 1.5 * crit) * (1 + 0.75 * impale / 90.0)) / modifier2 * quantity);
		return result;
	}

	public int CalculateSquadPower2(int quantity, int generalLevel, double life, double attack, double defence, double attackSpeed, double moveSpeed, double range, double hit, double dodge, double crit, double impale, double modifier1)
	{
		var dr = System.Math.Round(defence / (defence * 4.0 / 3.0 + 150.0), 4);
		// Same score as CalculateSquadPower1, except that move speed replaces the range factor:
		// each 90 units adds 4%, e.g. 90 gives a factor of 1.04. The single modifier divides the
		// result.
		var result = CeilToInt(((moveSpeed / 90.0) * 0.04 + 1) * ((life / (1 - dr)) * (1 + dodge) + 10 * attack * (1000.0 / attackSpeed) * (0.2 + hit) * (1 + 1.5 * crit) * (1 + 0.75 * impale / 90.0)) / modifier1 * quantity);
		return result;
	}

	/// <summary>
	/// The type value selects a column of the upgrade row for the given level and quality; any type
	/// not listed keeps 0 from the table. With stars, the evolve bonus is read at position type -
	/// 1, so the order of the attribute list must follow the type values.
	/// </summary>
	public int CalculateEquipmentProperty(int level, int quality, int star, int position, int type, int baseValue, float partCoef, bool isRandom)
	{
		int result = 0;
		switch ((proto_structs.EquipmentPropertyType)type)
		{
			case proto_structs.EquipmentPropertyType.ATTACK:
				result = GDSKit.equipment_upgrade.GetInstance(level, quality).equipment_attack;
				break;                                   
			case proto_structs.EquipmentPropertyType.DEFENSE:
				result = GDSKit.equipment_upgrade.GetInstance(level, quality).equipment_defense;
				break;
			case proto_structs.EquipmentPropertyType.LIFE:
				result = GDSKit.equipment_upgrade.GetInstance(level, quality).equipment_life;
				break;
			case proto_structs.EquipmentPropertyType.HIT:
				result = GDSKit.equipment_upgrade.GetInstance(level, quality).equipment_hit;
				break;
			case proto_structs.EquipmentPropertyType.DODGE:
				result = GDSKit.equipment_upgrade.GetInstance(level, quality).equipment_dodge;
				break;
			case proto_structs.EquipmentPropertyType.CRIT:
				result = GDSKit.equipment_upgrade.GetInstance(level, quality).equipment_crit;
				break;
			default:
				break;
		}

		if (star > 0)
		{
			if (isRandom)
				result += GDSKit.equipment_evlove.GetInstance(star, quality, position).random_increase_attribute[type - 1].attribute_value;
			else
				result += GDSKit.equipment_evlove.GetInstance(star, quality, position).base_increase_attribute[type - 1].attribute_value;
		}

		return result;
	}

	/// <summary>
	/// Stat growth starts from baseValue at level 1, adding a per-level step from level 2 onward in
	/// float arithmetic, with the same step shape as the general attack formula. The attribute
	/// codes 1 to 6 used by the helpers below pick the evolve bonus.
	/// </summary>
	private int CalculateEquipmentAttack(int level, int quality, int star, int position, float partCoef, int baseValue, bool isRandom)
	{
		var value = baseValue;
		for (int i = 2; i <= level; ++i)
		{
			value += Mathf.CeilToInt((quality * 0.1f + 0.5f) * partCoef * Mathf.Ceil(i / 5f));
		}
		if (star > 0)
		{
			value += GetEvolveProperty(1, star, quality, position, isRandom);
		}
		return value;
	}

	private int CalculateEquipmentDefense(int level, int quality, int star, int position, float partCoef, int baseValue, bool isRandom)
	{
		var value = baseValue;
		for (int i = 2; i <= level; ++i)
		{
			value += Mathf.CeilToInt((quality * 0.1f + 0.5f) * partCoef * Mathf.Ceil(i / 10f));
		}
		if (star > 0)
		{
			value += GetEvolveProperty(2, star, quality, position, isRandom);
		}
		return value;
	}

	private int CalculateEquipmentLife(int level, int quality, int star, int position, float partCoef, int baseValue, bool isRandom)
	{
		var value = baseValue;
		for (int i = 2; i <= level; ++i)
		{
			// The step matches the general life formula, shifted so that level 2 adds
			// ceil(multiplier * partCoef * 5).
			value += Mathf.CeilToInt((quality * 0.1f + 0.5f) * partCoef * Mathf.Ceil(3 + (i - 1) * 1.3f));
		}
		if (star > 0)
		{
			value += GetEvolveProperty(3, star, quality, position, isRandom);
		}
		return value;
	}

	private int CalculateEquipmentHit(int level, int quality, int star, int position, float partCoef, int baseValue, bool isRandom)
	{
		var value = baseValue;
		for (int i = 2; i <= level; ++i)
		{
			value += Mathf.CeilToInt((quality * 0.1f + 0.5f) * partCoef * Mathf.Ceil(i / 5f));
		}
		if (star > 0)
		{
			value += GetEvolveProperty(4, star, quality, position, isRandom);
		}
		return value;
	}

	private int CalculateEquipmentDodge(int level, int quality, int star, int position, float partCoef, int baseValue, bool isRandom)
	{
		var value = baseValue;
		for (int i = 2; i <= level; ++i)
		{
			value += Mathf.CeilToInt((quality * 0.1f + 0.5f) * partCoef * Mathf.Ceil(i / 5f));
		}
		if (star > 0)
		{
			value += GetEvolveProperty(5, star, quality, position, isRandom);
		}
		return value;
	}

	private int CalculateEquipmentCrit(int level, int quality, int star, int position, float partCoef, int baseValue, bool isRandom)
	{
		var value = baseValue;
		for (int i = 2; i <= level; ++i)
		{
			value += Mathf.CeilToInt((quality * 0.1f + 0.5f) * partCoef * Mathf.Ceil(i / 5f));
		}
		if (star > 0)
		{
			value += GetEvolveProperty(6, star, quality, position, isRandom);
		}
		return value;
	}

	/// <summary>
	/// Unlike CalculateEquipmentProperty, this looks the attribute up by its attribute_type and not
	/// by its position. Only the first match counts, and no match yields 0.
	/// </summary>
	private int GetEvolveProperty(int type, int star, int quality, int position, bool isRandom)
	{
		var value = 0;
		var evolve = GDSKit.equipment_evlove.GetInstance(star, quality, position);
		if (!isRandom)
		{
			foreach(var v in evolve.base_increase_attribute)
			{
				if (v.attribute_type == type)
				{
					value += v.attribute_value;
					break;
				}
			}
		} else
		{
			foreach (var v in evolve.random_increase_attribute)
			{
				if (v.attribute_type == type)
				{
					value += v.attribute_value;
					break;
				}
			}
		}
		return value;
	}
}
