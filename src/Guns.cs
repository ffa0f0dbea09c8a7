/// <summary>
/// The two guns that WeaponController switches between.
/// </summary>
public enum Guns
{
    MG,
    RL
}
