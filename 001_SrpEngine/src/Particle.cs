using NirvanaUtilities;

public class Particle
{
}
