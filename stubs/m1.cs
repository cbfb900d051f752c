// Stand-in for the licence check that PDFSplit asks before it unlocks the PDF library. The licence
// server is not on this machine, so this check always refuses: V() never answers a licensed state.
namespace m1
{
    public class M1
    {
        public M1(string appID, int i0, int i1)
        {
        }

        public int V()
        {
            return 0;
        }
    }
}
