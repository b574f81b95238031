/*
 * An enemy (morso). Its health and substractHealth are a healthScript's.
 */
public class morsoBehaviour : healthScript {
}
