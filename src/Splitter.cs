/*
 * Declares the split modes, numbered from one, and the split error codes.
 */
namespace PDFSplit
{
    public enum SplitByCase { textDelimiters = 1, pageNumbers, barcodes}
    public enum SplitErrors {MISING_FOLDER_START, MISSING_NAME_END, TO_MANY_INPUT_FILES, MISSING_SPLITTING_PAGES, INVALID_SPLITTING_PAGE_NUMBER};
}
