// Namespaces the first-commit files import that hold no type of their own (fmGeo of the native
// core and the older spelling fmDental).
namespace fmGeo
{
}

namespace fmDental
{
}
