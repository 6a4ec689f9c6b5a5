/*
 * Lists machine combination modes; none is zero, so an unset MachineCombinationMode is none.
 */
namespace BigFruits
{
	public enum MachineCombinationMode 
	{
		none,
		win,
		lose,
		wilds,
		bigWin,
		bigWin2x,
		bonusGame,
		bonusGameForce,
		mysteryWin,
		mysteryWinForce,
		
		generatedPattern,
		randomPattern,
		pattern,
		
		diamonds,
		specialScatter,
		specialScatterForceOn,
		
		specialItemInNowWin,
		
	}
}
