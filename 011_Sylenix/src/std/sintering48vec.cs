using System.Runtime.ExceptionServices;
using System.Security;
using std;

namespace std
{
}
