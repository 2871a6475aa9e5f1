/// <summary>
/// The hero list's filter bits: the bits of HeroListGridItem.FilterHero that GetActorFilters sets
/// for a hero (same values), under the names the list uses, and two bits of its own for the
/// support heroes.
/// </summary>
public enum ActorFilterBits
{
    is_unlocked = 1,        // FilterHero.unlocked
    evo_highlight = 2,      // FilterHero.evolution
    lvup_highlight = 4,     // FilterHero.lv_up
    evo_disabled = 8,       // FilterHero.un_evolution
    un_promoted = 8,        // FilterHero.un_evolution
    lvup_disabled = 16,     // FilterHero.un_lv_up
    un_upgradeable = 16,    // FilterHero.un_lv_up
    un_unlocked = 32,       // FilterHero.locked
    star_highlight = 256,   // FilterHero.starup
    star_disabled = 512,    // FilterHero.unstarup
    support_hero = 65536,
    support_hero_disable_at_normal = 131072,
}
