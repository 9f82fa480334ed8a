/*
 * Holds search and replace text with case, whole-word and regular-expression flags, all off by
 * default.
 */
namespace ChapterMaster
{
    public class SearchObject
    {
        public string  SearchText = "";
        public string  ReplaceText = "";
        public bool    MatchCase = false;
        public bool    WholeWord = false;
        public bool    RegularExpression = false;

        public SearchObject()
        {
        }
    }
}
