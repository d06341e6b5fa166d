/// <summary>
/// Declares the stat formulas an implementation has to supply: base and final attributes of a
/// general, troop attributes built from a troop base value plus the general's stats, a skill boost
/// and a buff, two squad power scores, and one equipment property value. Only methods are declared,
/// and every input arrives as a parameter. Integer results are used for general stats, power and
/// equipment, and double results for ratios and troop attributes.
/// </summary>
public interface IGameFormula
{
	/// <summary>
	/// The four base-stat methods share one parameter shape (initial value, double coefficient,
	/// quality, level) and return an int, so any fractional result has to be converted to int
	/// inside the implementation.
	/// </summary>
	int CalculateGeneralBaseAttack(int initial, double coefficient, int quality, int level);
	int CalculateGeneralBaseLife(int initial, double coefficient, int quality, int level);
	int CalculateGeneralBaseDefence(int initial, double coefficient, int quality, int level);
	int CalculateGeneralBaseLeadership(int initial, double coefficient, int quality, int level);
	
	/// <summary>
	/// Turns an integer enhance count into a double ratio; the final attack, life and defence
	/// methods below receive the enhance count itself, not this ratio.
	/// </summary>
	double GeneralEnhanceNumber2Ratio(int enhance);
	int CalculateGeneralFinalAttack(int baseValue, int evolveBoost, int enhance, double otherBoost);
	int CalculateGeneralFinalLife(int baseValue, int evolveBoost, int enhance, double otherBoost);
	int CalculateGeneralFinalDefence(int baseValue, int evolveBoost, int enhance, double otherBoost);
	/// <summary>
	/// Unlike attack, life and defence, final leadership takes only the base value and the evolve
	/// boost, with no enhance count or other boost.
	/// </summary>
	int CalculateGeneralFinalLeadership(int baseValue, int evolveBoost);
	int CalculateGeneralFinalEnhance(int initialVale, int enhanceBoost, int envolveBoost);
	double GeneralAttackNumber2Ratio(int attack, int level);
	double GeneralLifeNumber2Ratio(int life, int level);
	double GeneralDefenceNumber2Ratio(int defence, int level);
	/// <summary>
	/// Crit, dodge, hit and impale each combine just a base value with an equipment boost, as two
	/// ints giving an int.
	/// </summary>
	int CalculateGeneralFinalCrit(int baseValue, int equipBoost);
	int CalcuateGeneralFinalDodge(int baseValue, int equipBoost);
	int CalcuateGeneralFinalHit(int baseValue, int equipBoost);
	int CalcuateGeneralFinalImpale(int baseValue, int equipBoost);

	/// <summary>
	/// The troop attack, life, defence, attack speed, range and move speed methods all take an int
	/// base, the general's matching stat, the general's level, a skill boost and a buff, and return
	/// a double.
	/// </summary>
	double CalculateTroopFinalAttack(int baseValue, int generalAttack, int generalLevel, double generalSkillBoost,
	                                 double buff);
	double CalculateTroopFinalLife(int baseValue, int generalLife, int generalLevel, double generalSkillBoost,
	                               double buff);
	double CalculateTroopFinalDefence(int baseValue, int generalDefence, int generalLevel, double generalSkillBoost,
	                                  double buff);
	double CalculateTroopFinalAttackSpeed(int baseValue, int generalAttackSpeed, int generalLevel,
	                                      double generalSkillBoost, double buff);
	double CalculateTroopFinalRange(int baseValue, int generalRange, int generalLevel, double generalSkillBoost,
	                                double buff);
	/// <summary>
	/// Hit rate, dodge, crit and impale for troops differ from the other troop methods: the base
	/// value is a float and there is no general level parameter.
	/// </summary>
	double CalculateTroopFinalHitRate(float baseValue, int generalHitRate, double generalSkillBoost, double buff);
	double CalculateTroopFinalDodge(float baseValue, int generalDodgeRate, double generalSkillBoost, double buff);
	double CalculateTroopFinalCrit(float baseValue, int generalCritRate, double generalSkillBoost, double buff);
	double CalculateTroopFinalImpale(float baseValue, int generalImpaleRate, double generalSkillBoost, double buff);
	double CalculateTroopFinalMoveSpeed(int baseValue, int generalMoveSpeed, int generalLevel, double generalSkillBoost,
	                                    double buff);
	/// <summary>
	/// Both squad power methods take the same quantity, level and ten troop attributes; the only
	/// difference is that CalculateSquadPower2 has no modifier2 argument.
	/// </summary>
	int CalculateSquadPower1(int quantity, int generalLevel, double life, double attack, double defence,
	                         double attackSpeed, double moveSpeed, double range, double hit, double dodge,
	                         double crit, double impale, double modifier1, double modifier2);
	int CalculateSquadPower2(int quantity, int generalLevel, double life, double attack, double defence,
	                         double attackSpeed, double moveSpeed, double range, double hit, double dodge,
	                         double crit, double impale, double modifier1);
	/// <summary>
	/// Takes the equipment level, quality, star, position and type as ints, a base value, a float
	/// part coefficient and a flag for random rolls, and returns an int property value.
	/// </summary>
	int CalculateEquipmentProperty(int level, int quality, int star, int position, int type,
	                               int baseValue, float partCoef, bool isRandom);
}
