// Stand-in for the Evsarix membership SDK's missing C# part the Stubs library can hold: the installed-app type (its
// callback interfaces name src classes, so they are in GameSide/).
namespace Evsarix.Membership
{
    public interface IApp
    {
    }
}
