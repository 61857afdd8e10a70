// The callbacks GameManager registers on Board.
public delegate void CheckBonusDelegate();
public delegate void LevelClearedDelegate();
public delegate void TimedOutDelegate();
/// <summary>
/// isBlocked says whether the combo was already blocked before this hand.
/// </summary>
public delegate void ShowFinalComboDelegate(int type, bool isBlocked);
public delegate void BlockComboShowInUIDelegate(int type);
public delegate void ShowSimplePointsLabelAnimationDelegate(int points);
/// <summary>
/// isLast is true for the final entry unblocked.
/// </summary>
public delegate void UnBlockComboShowInUIDelegate(int type, bool isLast);
