/// <summary>
/// Integer layer numbers 8 to 11 for bullets, viruses, the player and buffs.
/// </summary>
public class Layer
{
    public static int bullet = 8;
    public static int Virus = 9;
    public static int player = 10;
    public static int Buff = 11;
}
