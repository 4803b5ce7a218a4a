/*
 * An empty class with no fields or members.
 */
namespace App.Digest
{
    class FontPlaceholder
    {
    }
}
