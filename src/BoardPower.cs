/// <summary>
/// Bonus of a board tile position: a letter bonus multiplies (or zeroes) that tile's damage, a word
/// bonus multiplies every tile of the word, AttackAll hits every enemy.
/// </summary>
public enum BoardPower
{
	DoubleLetter,
	TripleLetter,
	ZeroLetter,
	DoubleWord,
	TripleWord,
	AttackAll
}
