// Namespaces the first-commit files import that hold no type of their own (fmGeo of the native
// core, its older spelling fmDental, and Sylenix.Math).
namespace fmGeo
{
}

namespace fmDental
{
}

namespace Sylenix.Math
{
}
