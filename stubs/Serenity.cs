/*
 * Stand-in for the Serenity.Services library, which is not served here: Module1.cs imports the
 * namespace and calls nothing from it. A namespace only exists in an assembly with a type in it.
 */
namespace Serenity.Services
{
    internal class Marker { }
}
