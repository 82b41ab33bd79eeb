/*
 * Size choices for a modal, running TINY to FULL, then Flex and CUSTOM.
 */
namespace NiceViews
{
    public enum ModalSize
    {
        TINY,
        SMALL,
        MEDIUM,
        LARGE,
        FULL,
        Flex,
        CUSTOM
    }
}
