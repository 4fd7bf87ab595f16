namespace Sylenix.Dental
{
    /// <summary>
    /// The kind of project: milled parts, laser-sintered parts, or both. The callers spell each
    /// kind several ways (Express and immediate are the milling project of the new-project
    /// command and the macro).
    /// </summary>
    public enum ProjectType
    {
        Milling = 0,
        milling = Milling,
        ptMilling = Milling,
        Express = Milling,
        immediate = Milling,

        LaserSintering = 1,
        lasersintering = LaserSintering,
        ptLaserSintering = LaserSintering,
        Sintring = LaserSintering,
        LaserExtraInv = LaserSintering,

        Hybrid = 2,
        hybrid = Hybrid,
        ptHybrid = Hybrid
    }
}
