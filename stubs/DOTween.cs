// Stand-in for DOTween: the scripts name its namespace and call nothing in it.
namespace DG.Tweening { }
