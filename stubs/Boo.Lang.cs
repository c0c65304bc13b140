// Stand-in for Boo.Lang, Unity's Boo runtime: two scripts import it and use nothing from it.
namespace Boo.Lang { }
