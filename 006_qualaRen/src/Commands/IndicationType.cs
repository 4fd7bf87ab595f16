/*
 * Lists the indication kinds; none comes first, so it is the default value (zero).
 */
namespace qualaRen.Commands
{
    public enum IndicationType
    {
        none, BITESPLINT,FULLDENTURE
    }
}
