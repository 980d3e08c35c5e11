/*
 * Generic HashSet subclass that adds no members of its own.
 */
using System.Collections.Generic;

public class HashSet_Flash<T> : HashSet<T> { }
