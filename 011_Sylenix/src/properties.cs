using System.Runtime.ExceptionServices;
using System.Security;

using fm;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
    }
}
