/// <summary>
/// Seven side values, running from L through C to R.
/// </summary>
public enum Side { L, LC3, LC2, C, RC2, RC3, R };
