/*
 * Creates and adjusts heroes and feeds text to conversations. ZALVERO_Gen either spawns one
 * wanderer from a numbered character template into a town, or reshapes two existing lords. The
 * same heronumber values, 0 to 14 and 50 to 52, also select lines in ZALVERO_MyStory and
 * ZALVERO_Longtime. Those dialog helpers, along with ZALVERO_StrongPoint, ZALVERO_HowLong and
 * ZALVERO_HowLongMarried, write into global MBTextManager variables and return true, so a value
 * stays in place until another call overwrites the same name. ZALVERO_HasAntiAging and
 * ZALVERO_Anti_result read and spend counts in a ZALVERO_Merchant Inventory to move a hero's
 * birthday. The ZALVERO14 checks gate weapon training, and ZALVERO14_Result grants the XP and may
 * call AlertMessage, which changes relation with the player.
 */
using Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.LinQuick;
using TaleWorlds.Localization;
using TaleWorlds.ModuleManager;

namespace Women_In_Calradia
{
    /// <summary>
    /// Static with no fields, so every call works only on game state: heroes, settlements, global
    /// text variables and the merchant behavior it is given or fetches from the campaign.
    /// </summary>
    internal static class ZALVERO_Library
    {
        /// <summary>
        /// Spawns one wanderer from template number heronumber in a random town that is not under
        /// siege. When Rhagaea is true it instead reshapes two existing lords and spawns nothing.
        /// ischeat turns on the on-screen result messages and prefers the player's current town.
        /// </summary>
        internal static void ZALVERO_Gen(int heronumber, bool Rhagaea, bool ischeat)
        {
            // The two branches exclude each other. When Rhagaea is true, heronumber and ischeat
            // are ignored and no message of any kind is shown.
            if (Rhagaea)
            {
                // The loop does not stop at the first match, so both target lords are handled in
                // one pass. A hero that matches neither the id and name pair is skipped, and
                // nothing happens if neither lord is alive.
                foreach (Hero hero in Hero.AllAliveHeroes)
                {
                  // Both the string id and the name must match, so a different hero that reuses
                  // the id is left untouched.
                  if (hero?.StringId == "lord_1_14" && hero?.Name?.Contains("Rhagaea") == true)
                    {
                        // Only the static part of the template's minimum body properties is
                        // assigned to the lord. The hero keeps her identity, clan and everything
                        // else; only face and body values change.
                        hero.StaticBodyProperties = CharacterObject.Find("wic_rhagaea").GetBodyPropertiesMin(true).StaticProperties;
                        // Each call moves Rhagaea's birthday to about five years younger than her
                        // current age, so repeated calls keep shifting it.
                        hero.SetBirthDay(HeroHelper.GetRandomBirthDayForAge((hero.Age) - 5f));
                    }
                  // This lord gets the same body replacement but no birthday change, so repeated
                  // calls leave this lord's age as it was.
                  if (hero?.StringId == "lord_1_37" && hero?.Name?.Contains("Ira") == true)
                    {
                        hero.StaticBodyProperties = CharacterObject.Find("wic_ira").GetBodyPropertiesMin(true).StaticProperties;
                    }
                }
            }
            else
            {
               // Template 14 is only spawned when the NavalDLC module is active; otherwise the
               // call returns silently, even for a cheat call.
               if (heronumber == 14)
                {
                    // A null entry in the active module list cannot match, because a?.Id is then
                    // null, so the check only passes when a loaded module carries that exact id.
                    if (!ModuleHelper.GetActiveModules().ContainsQ(a => a?.Id == "NavalDLC"))
                    {
                        return;
                    }
                }

                // Towns are collected first so one can be drawn at random further down. Castles
                // and villages never qualify because only IsTown passes. The siege filter applies
                // only to this random pool; the cheat branch below can still pick the player's own
                // town.
                List<Settlement> list = new List<Settlement>();

                // When Settlement.All is null the method ends with no hero and no message,
                // whatever ischeat is.
                if (Settlement.All != null)
                {
                    foreach (Settlement settlement in Settlement.All)
                    {
                        if (settlement != null && settlement.IsTown && !settlement.IsUnderSiege)
                        {
                            list.Add(settlement);
                        }
                    }
                    // An empty pool, for example when every town is under siege, also ends the
                    // spawn silently, even for a cheat call, before any template id is built.
                    if (list != null && !list.IsEmpty())
                    {
                        // templateid stays null only on paths that return, so every lookup after
                        // the id checks receives a real id.
                        string templateid = null;
                        // Valid numbers are 0 to 14, 50 to 52 and 99 (the merchant). Any other
                        // number returns without spawning.
                        if (heronumber >= 0 && heronumber <= 14)
                        {
                            // Example: heronumber 7 gives templateid malfoycustom_7. Template 14
                            // only gets this far when the module check above has passed.
                            templateid = "malfoycustom_" + heronumber;
                        }
                        else if (heronumber >= 50 && heronumber <= 52)
                        {
                            // The whole number is appended, not an offset from 50. Example:
                            // heronumber 51 gives malfoycustom2_51.
                            templateid = "malfoycustom2_" + heronumber;
                        }
                        else if (heronumber == 99)
                        {
                            // The merchant only spawns when the Merchant setting is on; this
                            // failure message shows even outside cheat mode.
                            if (!Settings.Instance.Merchant)
                            {
                                // Shown in the message log rather than as a quick notice, and
                                // shown without checking ischeat.
                                InformationManager.DisplayMessage(new InformationMessage("Failed!"));
                                return;
                            }

                            templateid = "ZALVERO_Merchant";
                        }
                        else
                        {
                            // Negative numbers, 15 to 49, 53 to 98 and anything above 99 all fall
                            // through to this branch.
                            if (ischeat)
                            {
                                InformationManager.DisplayMessage(new InformationMessage("Failed!"));
                            }
                            return;
                        }

                        // Only one living hero per template is allowed; a second spawn request is
                        // a silent no-op unless ischeat is set.
                        foreach (Hero hero in Hero.AllAliveHeroes)
                        {
                            // The match is on the id of the character template the hero was
                            // created from, so only heroes built from this template block the
                            // spawn. Heroes that look or are named alike but come from another
                            // template do not.
                            if (hero != null && hero.Template != null && hero.Template.StringId != null && hero.Template.StringId == templateid)
                            {
                                if (ischeat)
                                {
                                    InformationManager.DisplayMessage(new InformationMessage("Already alive, Failed."));
                                }
                                return;
                            }
                        }

                        // A dead or departed hero from the same template is hidden from the
                        // encyclopedia, and a fresh copy is created below instead of bringing the
                        // old one back.
                        foreach (Hero hero in Hero.DeadOrDisabledHeroes)
                        {
                            // Only the first dead or disabled hero from this template is hidden,
                            // because the loop breaks after it. Any later entry from the same
                            // template keeps its encyclopedia visibility.
                            if (hero != null && hero.Template != null && hero.Template.StringId != null && hero.Template.StringId == templateid)
                            {
                                // The old hero stays in DeadOrDisabledHeroes and is otherwise
                                // untouched. Only whether its character shows in the encyclopedia
                                // changes.
                                hero.CharacterObject.HiddenInEncyclopedia = true;
                                if (ischeat)
                                {
                                    InformationManager.DisplayMessage(new InformationMessage("Already died or left, but revive."));
                                }
                                break;
                            }
                        }

                        // Cheat spawns go to the player's town when the party is inside one;
                        // otherwise they go to the random town that was picked.
                        Settlement settlement1 = list.GetRandomElement();
                        if (ischeat)
                        {
                            // Both parts must hold. A player on the map, or inside a castle or
                            // village, keeps the random town drawn above.
                            if (Campaign.Current?.MainParty?.CurrentSettlement != null && Campaign.Current.MainParty.CurrentSettlement.IsTown)
                            {
                                settlement1 = Campaign.Current.MainParty.CurrentSettlement;
                            }
                        }

                        // Age, body and birthday come from the template, so each wanderer always
                        // spawns at the template's stated age.
                        Hero hero1 = HeroCreator.CreateSpecialHero(CharacterObject.Find(templateid), null, null, null, (int)CharacterObject.Find(templateid).Age);

                        // GetBodyPropertiesMin is read from the same template id as the creation
                        // call, so the new hero gets that template's static face and body values.
                        // Whatever values the creator produced are overwritten.
                        hero1.StaticBodyProperties = CharacterObject.Find(templateid).GetBodyPropertiesMin(true).StaticProperties;
                        // Age on the template is a float. The creation call above truncates it to
                        // int, while this line passes it whole. Example: a template age of 23.6
                        // gives 23 to CreateSpecialHero and 23.6 here, so the birthday set last
                        // decides the age.
                        hero1.SetBirthDay(HeroHelper.GetRandomBirthDayForAge(CharacterObject.Find(templateid).Age));
                        // Uses the template's name for both the full and first name, replacing
                        // whatever name the creator generated.
                        hero1.SetName(hero1.Template.GetName(), hero1.Template.GetName());
                        // The new hero must be Active before being placed in a settlement.
                        hero1.ChangeState(Hero.CharacterStates.Active);
                        // This sets the unspent attribute points outright, so any points the
                        // creator gave are replaced by exactly 4.
                        hero1.HeroDeveloper.UnspentAttributePoints = 4;

                        // Templates 99 and any number without a case keep their default
                        // encyclopedia text.
                        switch (heronumber)
                        {
                            // Each case assigns one encyclopedia line whose localization id is the
                            // template number followed by 9. Case 7 uses mfyline079 and case 50
                            // uses mfyline509. The same template's story lines in ZALVERO_MyStory
                            // use endings 0 to 3 and 6, and its ZALVERO_Longtime line ends in 7.
                            case 0:
                                hero1.EncyclopediaText = new TextObject("{=mfyline009}She is the blacksmith's daughter, who appears timid but is ambitious. Her parents appreciate her help in their work, but they recognize her ambition and hope to keep her out of the forge.");
                                break;

                            case 1:
                                hero1.EncyclopediaText = new TextObject("{=mfyline019}She was an ordinary girl who liked to occasionally sell things in town. Now she must learn to survive in the world.");
                                break;

                            case 2:
                                hero1.EncyclopediaText = new TextObject("{=mfyline029}She is the daughter of a resistance leader who fought against the lords who exploited the peasants and turned them into serfs. She was targeted for elimination by her enemies, but she survived.");
                                break;

                            case 3:
                                hero1.EncyclopediaText = new TextObject("{=mfyline039}She thinks she was originally in this world. Not sure if it's true or false.");
                                break;

                            case 4:
                                hero1.EncyclopediaText = new TextObject("{=mfyline049}She loved to devote herself to her studies in her little cabin in the woods. The nickname 'red-haired forest woman' was enough to spark people's curiosity.");
                                break;

                            case 5:
                                hero1.EncyclopediaText = new TextObject("{=mfyline059}She was a maid who worked at the inn and in its stables. The inn became famous because of her, but she couldn't handle the fame.");
                                break;

                            case 6:
                                hero1.EncyclopediaText = new TextObject("{=mfyline069}She is the daughter of a father who was a ruthless warrior but was merciful to his family. The nickname 'Legendary Blood Axe' now remains only a legend. Or is this just the beginning?");
                                break;

                            case 7:
                                hero1.EncyclopediaText = new TextObject("{=mfyline079}Her family are engineers who travel with caravans and receive commissions from villages and towns. Her family is known for their meticulous workmanship.");
                                break;

                            case 8:
                                hero1.EncyclopediaText = new TextObject("{=mfyline089}Her family is famous for being a family of great merchants that has been passed down from generation to generation. She lived a life almost like that of a noble.");
                                break;

                            case 9:
                                hero1.EncyclopediaText = new TextObject("{=mfyline099}A passionate engineer, she travels to find her path. She is also skilled in horse archery, which she learned as a child.");
                                break;

                            case 10:
                                hero1.EncyclopediaText = new TextObject("{=mfyline109}She is a scout and warrior. Although she is responsible, she also believes it is important to protect herself.");
                                break;

                            case 11:
                                hero1.EncyclopediaText = new TextObject("{=mfyline119}She received an elite education rarely found in medicine. She is a great healer and merchant.");
                                break;

                            case 12:
                                hero1.EncyclopediaText = new TextObject("{=mfyline129}She escaped from a village ruled by conquerors. She has been through a lot of fighting to survive her pursuers.");
                                break;

                            case 13:
                                hero1.EncyclopediaText = new TextObject("{=mfyline139}She lost her hometown due to war. Her family is famous for being a famous mercenary father and daughter.");
                                break;

                            case 14:
                                hero1.EncyclopediaText = new TextObject("{=mfyline149}She is the eldest who grew up taking care of her three younger brothers. Now that they have all grown up, she has set out to find her own life.");
                                break;

                            // Cases 50 to 52 are the malfoycustom2_ templates. Their text refers
                            // to the hero as he, while cases 0 to 14 use she.
                            case 50:
                                hero1.EncyclopediaText = new TextObject("{=mfyline509}He is the second son of a noble family. Although he is said to have left to restore the glory of the old family, there are rumors that he escaped because he did not want to be tied to the fallen family.");
                                break;

                            case 51:
                                hero1.EncyclopediaText = new TextObject("{=mfyline519}He is a talent soldier with leadership and combat skills. Despite his little experience, he once served as a guard for a lord.");
                                break;

                            case 52:
                                hero1.EncyclopediaText = new TextObject("{=mfyline529}He is a hunter that hunts down troublemakers. He is rumored to have dragon teeth, too, but it is probably an exaggerated rumor.");
                                break;
                        }


                        // Lowers the generated level by 5 with a floor of 1. Example: 12 becomes
                        // 7, and 4 becomes 1.
                        if (hero1.Level > 5)
                        {
                            // Example: level 6 becomes 1 here, the same result as any level from 1
                            // to 5 in the else branch, so every level up to 6 ends at 1.
                            hero1.Level -= 5;
                        }
                        else
                        {
                            hero1.Level = 1;
                        }


                        // Hair overrides only apply when the Hairstyles_dlx module is active,
                        // because these hair indices are assumed to come from it.
                        if (ModuleHelper.GetActiveModules().ContainsQ(a => a?.Id == "Hairstyles_dlx"))
                        {
                            // Only templates 2, 8, 12, 50 and 51 get a hair override; every other
                            // template keeps the hair that came from its body properties.
                            // Templates 8 and 50 share the same first value of 11.
                            switch (heronumber)
                            {
                                case 2:
                                    hero1.ModifyHair(21, 0, 0);
                                    break;

                                case 8:
                                    hero1.ModifyHair(11, 0, 0);
                                    break;

                                case 12:
                                    hero1.ModifyHair(17, 0, 0);
                                    break;

                                case 50:
                                    hero1.ModifyHair(11, 0, 0);
                                    break;

                                case 51:
                                    // Template 51 is the only case that passes a nonzero second
                                    // value to ModifyHair.
                                    hero1.ModifyHair(22, 13, 0);
                                    break;
                            }
                        }



                        // Template 10 starts with a personal relation of 6 toward the player.
                        if (heronumber == 10)
                        {
                            // SetPersonalRelation sets the value directly, without the notices
                            // AlertMessage shows, so the player sees no message for this starting
                            // relation.
                            hero1.SetPersonalRelation(Hero.MainHero, 6);
                        }


                        // Placed last, after every property is set, so the hero appears in town
                        // fully configured.
                        EnterSettlementAction.ApplyForCharacterOnly(hero1, settlement1);

                        // The success message comes only after EnterSettlementAction, so it
                        // appears only once the hero has been placed in settlement1.
                        if (ischeat)
                        {
                            InformationManager.DisplayMessage(new InformationMessage("Spawn Success!"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets one story line, ZALVERO_Story_&lt;index&gt;, for the given template. Index runs 0 to 4;
        /// anything out of range leaves the variables untouched but still returns true, so dialog
        /// conditions pass.
        /// </summary>
        internal static bool ZALVERO_MyStory(int heronumber, int index)
        {
            // Every template writes to the same five variable names, ZALVERO_Story_0 to
            // ZALVERO_Story_4. Showing a full story takes one call per index, and a line left by
            // an earlier template stays visible until the same index is set again.
            switch (heronumber)
            {
                case 0:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline000}My name is Sonadel. I'm helping my parents, who are blacksmiths.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline001}But lately, I've been getting tired of it. It's my wish to see the wider world.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline002}Although my father didn't teach me smithing, I know a little bit!");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline003}I've taken charge of trading and managing the store instead of my parents. I'm sure I can be of help.");
                            break;

                        case 4:
                            // Index 4 uses the id ending in 6, not 4. Every template follows this
                            // layout, with ids ending in 0, 1, 2, 3 and 6.
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline006}If possible, I would like to work in your party. I secretly made my sword for a day like this!");
                            break;
                    }
                    break;

                case 1:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline010}I'm Anette...");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline011}I joined a group selling goods in the town with my parents and the village's permission.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline012}But then a war broke out, and I couldn't go back.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline013}When I returned, the village was in flames, and that's why I'm here now.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline016}To be honest, I have nowhere to go. Although I haven't learned any special skills beyond handling farming tools, I'm ready to work hard to learn.");
                            break;
                    }
                    break;

                // Template 2 is one of the templates that ZALVERO_Gen also gives a hair override,
                // but its lines here follow the same five-index layout as the rest.
                case 2:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline020}My name is Qiana. I was a girl from an ordinary peasant family.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline021}But my father couldn't overlook the many injustices between duty and distribution, and just like that, our ordinary days ended.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline022}I had to learn to survive in the wild. My father sometimes brought back food from places I didn't know.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline023}One day, while I was sleeping in the cave, there was a loud commotion, and my father suddenly kicked me out, handing me a bow and arrow.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline026}I've managed to survive so far, but I don't want to walk the same path my father did.");
                            break;
                    }
                    break;

                case 3:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline030}I know it sounds weird, but listen.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline031}I think I was in this world before but I have a faint memory.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline032}I don't care anyway, but there are some people who remember me for some reason.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline033}But the problem is not only that, but I don't remember everything.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline036}I think I'll get used to it soon if you help.");
                            break;
                    }
                    break;

                case 4:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline040}My name is Belladona. Sadly, I was kicked out of my village.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline041}I accidentally gave the villagers something else instead of the herbs I was supposed to use.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline042}But it's not my fault! The group of girls my age who were jealous must have set me up.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline043}Suddenly, rumors spread that I was a red-haired witch, and I had to run away before the witch hunt began.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline046}I know how to distinguish and handle herbs even though I haven't learned them formally.");
                            break;
                    }
                    break;

                case 5:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline050}I used to work at the inn in the next town.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline051}However, the inn started having more and more customers, and the workload became overwhelming.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline052}I didn't realize it at first, but before I knew it, the inn was being called the Big Linda Inn.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline053}Then, I happened to find it less enjoyable, so I decided to quit.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline056}I have enough money to eat for now, so I might consider traveling if you have any suggestions for a little more money.");
                            break;
                    }
                    break;

                case 6:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline060}My name is Adrianne, and my father, a woodcutter, taught me how to chop wood with an axe.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline061}Later, it turned out, my father didn't learn how to use an axe by cutting down woods.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline062}My father had many enemies around him. He was eventually killed one day by them.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline063}They killed my father and stormed my house, I held my father's axe.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline066}No, I prepared for a fight, but somehow they didn't attack me. I guess they thought their revenge was over. I was kicked out of my village instead.");
                            break;
                    }
                    break;

                case 7:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline070}My name is Laura.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline071}My parents are engineers who build large structures.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline072}They started a new project in this town, so I'm here, too.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline073}Meeting you must be the beginning of a new job for me. I can and should do my part now.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline076}I learned engineers, but I was also in charge of procuring the necessary items for my parents' business.");
                            break;
                    }
                    break;

                case 8:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline080}I think you've at least heard of my clan's name.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline081}I already have a lot to eat at home, but I don't understand why my parents keep trying to push me out.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline082}So I was forced to come outside by my parents to see the world.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline083}Are you running a party by any chance?");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline086}I hope the party I'm joining has enough foods to keep us well-fed.");
                            break;
                    }
                    break;

                case 9:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline090}People in my hometown don't feel the need for engineering at all.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline091}I like to shoot arrows on horseback, but I'm also interested in researching and producing them.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline092}I came here to study because it's hard to study like this near my house.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline093}But it's hard to make money here, so at this rate, I have to quit quickly and go back.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline096}Anyway, I need work. Even more so if it's something I can gain experience with.");
                            break;
                    }
                    break;

                case 10:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline100}I was a caravan guard, but I had to run away after meeting a large band of bandits.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline101}I followed their trail and reported it to the lord, but he didn't care.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline102}So I had no choice but to go to a hideout to save those caught alone and come back injured.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline103}Our caravan is gone, so I don't know what to do.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline106}I'm good at tracking enemies and I know how to deal with horse-riding weapons.");
                            break;
                    }
                    break;

                case 11:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline110}I learned medicine from surgeons and South area's scholars.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline111}But in recent years, there's been a lot of wars, so we have all been called somewhere, and so have I.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline112}After going through several caravans to and from the village, I've ended up too far.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline113}Now, I want to work in one place, not just a wandering.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline116}I've learned not only medicine, but also the trading skills of caravans.");
                            break;
                    }
                    break;

                case 12:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline120}I've never stopped fighting since I was a kid.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline121}I had to survive these chaotic times and I learned sword and archery.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline122}Right now, I'm doing anything that makes money.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline123}Would an introduction be enough?");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline126}I don't like talking about myself.");
                            break;
                    }
                    break;

                case 13:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline130}I left my village a few years ago. But my mercenary life with my dad was more suitable for me.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline131}Even in the group where my dad was, I was recognized for my skills, but the problem was a shameless woman.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline132}She kept framing my dad behind back for not following. I got angry and asked for a duel, but I lost.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline133}As soon as the defeat was confirmed and she insulted me, her neck was suddenly cut off in front of my eyes. Dad was a gentle person, unlike me, so I was surprised.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline136}We ended up being kicked out. Dad found a new wife in the meantime and settled down in a village. But I find this life more interesting.");
                            break;
                    }
                    break;

                // Template 14 uses the same layout. ZALVERO_Gen only spawns this template under
                // the module check, but this method sets its lines whatever modules are active.
                case 14:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline140}You look like the one who leads the troops. It’s an honor that you show interest in me.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline141}I have three younger brothers, each with remarkable talents. Gradually, supporting those three became the most important part of my life.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline142}When even the youngest received the lord’s favor and left home for his mission, I rejoiced at his success, but what remained was me alone in a house where everyone had gone.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline143}Was this what I truly wanted? Was this all that I had accomplished? Such thoughts began to arise.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline146}But I am confident in my stamina and persistence. Those are my strengths!");
                            break;
                    }
                    break;

                // Templates 50 to 52 continue the same five-index layout. Number 99, the merchant,
                // has no case, so it changes no variable.
                case 50:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline500}There's nothing as stupid as introducing myself in this place, 'Hey, I'm nobleman.'");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline501}But that's how I introduce myself. It's only lack of gold, but it's not pride.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline502}I do aim to restore the glory of my old family with my brother. Even though I have never experienced old glory myself.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline503}Anyway, my eldest brother remains in charge, and I am, I don't know. It would be easy to understand if I said I was on a business trip.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline506}I understand my current situation very well. I'm not a tactless idiot. I've never even been lived like a noble in the first place.");
                            break;
                    }
                    break;

                case 51:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline510}I was a body guard of a lord.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline511}So, there's a place I have to go back.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline512}Oh, please don't misunderstand me as a deserter. My last role was to be a derelict bait so that my lord could get away safely.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline513}So I'm a person who's either dead or should be held or not existed.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline516}I was prepared to die, but I wasn't. But the person who tried to survive didn't seem to be lucky. In fact, if there was somewhere to go back, I would have gone long ago.");
                            break;
                    }
                    break;

                case 52:
                    switch (index)
                    {
                        case 0:
                            MBTextManager.SetTextVariable("ZALVERO_Story_0", "{=mfyline520}I'm a hunter, but it's not just a hunt for food.");
                            break;

                        case 1:
                            MBTextManager.SetTextVariable("ZALVERO_Story_1", "{=mfyline521}It's a hunt to solve the problem. You can call it the bounty hunter. Oh, of course, I only hunt animals.");
                            break;

                        case 2:
                            MBTextManager.SetTextVariable("ZALVERO_Story_2", "{=mfyline522}Wild boars or wolves, which mainly attack private houses and farms, are my main target.");
                            break;

                        case 3:
                            MBTextManager.SetTextVariable("ZALVERO_Story_3", "{=mfyline523}I accidentally kill an animal that nobleman valued. I'm taking a break from work until the incident goes quiet.");
                            break;

                        case 4:
                            MBTextManager.SetTextVariable("ZALVERO_Story_4", "{=mfyline526}I think I've been caught in someone's trap. I'm a problem solver, and I didn't want to cause a problem.");
                            break;
                    }
                    break;
            }
            // The result is true for any heronumber and index. A call with an unknown template,
            // such as 99, therefore passes as a condition while leaving every ZALVERO_Story
            // variable as it was.
            return true;
        }

        /// <summary>
        /// Sets ZALVERO_Longtime for the given template. It always returns true; unknown numbers leave
        /// the previous value in place.
        /// </summary>
        internal static bool ZALVERO_Longtime(int heronumber)
        {
            // A single variable serves all templates, so the last template passed to this method
            // decides what the dialog shows.
            switch (heronumber)
            {
                case 0:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline007}I enjoy the days of being by your side on the battlefield and hammering alongside you in the forge. Do you feel the same?");
                    break;

                case 1:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline017}I've gained much more experience in this short time than I did when I was helping with farming. It's a bit overwhelming, like suddenly riding a very fast horse, but it's enjoyable in its way.");
                    break;

                case 2:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline027}All I had was hunting skills before. But I'm glad it helped you.");
                    break;

                case 3:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline037}If I remember, I didn't have anything when I joined the party. I think it's amazing that you accepted me like that.");
                    break;

                case 4:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline047}I hope you don't push yourself too hard for the sake of others. Since you won't listen to me anyway, I'll always keep some herbs just for you.");
                    break;

                case 5:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline057}It's lively here. It's much better than dealing with drunks. Of course, if someone surprises me for no reason, I'll whip them with my horse whip.");
                    break;

                case 6:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline067}I thought I might be following the same path as my father. But if I can be sure that my weapon is being used for a just cause, then I'm on the right path.");
                    break;

                case 7:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline077}Now I'm telling you, I missed an ingredient the other day, so I was afraid it would break down at a critical moment. Because you were there.");
                    break;

                case 8:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline087}I've almost died several times already, and my parents would freak out if they knew I was going through all this. Maybe they'll tell me to come home right away.");
                    break;

                case 9:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline097}I don't know how lucky I am to meet you. Not in my family. Maybe if it wasn't for you, I'd go back home and cut the wool.");
                    break;

                case 10:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline107}Sometimes I think of a mission I failed in the past. I will no longer run away; I'd rather fight alongside you and be captured together.");
                    break;

                case 11:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline117}The leader here is too tough. Always leaving everyone behind and going first by oneself. So I've gotten used to treating injuries. That's why I'm concerned for you.");
                    break;

                case 12:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline127}There were dramatic moments, but every time I just wielded my weapon as my leader instructed. I feel lucky to have a leader who can lead me like this.");
                    break;

                case 13:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline137}This must be I was looking for. I'm happy because I'm doing what I want to do. Might become like my dad later, but not now.");
                    break;

                case 14:
                    // This line is the only one here that starts with the bracketed [if:...] and
                    // [ib:...] conversation animation tags. They sit inside the text itself, so
                    // they travel with the localized string.
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline147}[if:convo_pondering][ib:hip2]Has so much time passed already? I guess this is a good chance for me to give you some nagging. Have you eaten properly today? You shouldn’t head out on an empty stomach before battle. Make sure your armor is properly secured. If it gets loose like last time, it could be dangerous. When you ride the horse, always double-check the saddle straps. You could get hurt if you fall!");
                    break;

                case 50:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline507}I believe each type of person can do different things. You are very different from my academic-style brother. This is a better fit for me.");
                    break;

                case 51:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline517}I hope you will be honest with me, if you have made -- or will make -- choices, for the good. I'm not afraid to do my job, but I'm afraid to do something not justice.");
                    break;

                case 52:
                    MBTextManager.SetTextVariable("ZALVERO_Longtime", "{=mfyline527}So I don't know if I came in here and helped you solve your problem at all. Oh, if you ask me the opposite, my answer is assure. I'm glad I was with you.");
                    break;
            }
            // As in ZALVERO_MyStory, true is returned even for heronumber 99 or any number without
            // a case.
            return true;
        }

        /// <summary>
        /// Only strongnumber 0, 1, 2, 3, 5 and 7 set text; 4, 6 and others keep the previous
        /// ZALVERO_StrongPoint value.
        /// </summary>
        internal static bool ZALVERO_StrongPoint(int strongnumber)
        {
            switch (strongnumber)
            {
                // The localization ids run consecutively from mfywicst26 to mfywicst31 across the
                // six cases, so the gaps at 4 and 6 are gaps in the case numbers only, not in the
                // ids.
                case 0:
                    MBTextManager.SetTextVariable("ZALVERO_StrongPoint", "{=mfywicst26}Hmm... I haven't thought of anything specific yet. I hope I can respond more confidently next time.");
                    break;

                case 1:
                    MBTextManager.SetTextVariable("ZALVERO_StrongPoint", "{=mfywicst27}It's been quite a while since we've been together. I'm glad to spend this time with you.");
                    break;

                case 2:
                    MBTextManager.SetTextVariable("ZALVERO_StrongPoint", "{=mfywicst28}I appreciate your kindness. I also want to show my gratitude.");
                    break;

                case 3:
                    MBTextManager.SetTextVariable("ZALVERO_StrongPoint", "{=mfywicst29}I can't deny that you're an attractive person.");
                    break;

                case 5:
                    MBTextManager.SetTextVariable("ZALVERO_StrongPoint", "{=mfywicst30}You lead a promising clan. I truly admire your qualities as a leader.");
                    break;

                case 7:
                    MBTextManager.SetTextVariable("ZALVERO_StrongPoint", "{=mfywicst31}You have something special that I wish for someone. I like that about you.");
                    break;
            }
            // The return does not depend on strongnumber, so this can stand as a dialog condition
            // whose only effect is setting text.
            return true;
        }

        /// <summary>
        /// Reports whether a potion of the given stage can be used. Stages 0 to 2 check that kind's
        /// remaining count in Inventory. Stage 3 is true when the hero is older than 19 and holds
        /// any of the three kinds. Other stages return false.
        /// </summary>
        internal static bool ZALVERO_HasAntiAging(int stage, ZALVERO_Merchant _Merchant, Hero hero = null)
        {
            // Stages 0 to 2 map directly to Inventory indices 0 to 2. _Merchant must be non-null
            // and its Inventory must hold at least three entries for stages 2 and 3, which read
            // index 2.
            switch (stage)
            {
                case 0:
                    if (_Merchant.Inventory[0] > 0)
                    {
                        return true;
                    }
                    return false;

                case 1:
                    if (_Merchant.Inventory[1] > 0)
                    {
                        return true;
                    }
                    return false;

                case 2:
                    if (_Merchant.Inventory[2] > 0)
                    {
                        return true;
                    }
                    return false;

                // Stage 3 reads hero.Age, so a hero must be passed here; the optional null default
                // is only usable for stages 0 to 2.
                case 3:
                    // At 19 or younger no potion is offered, because ZALVERO_Anti_result clamps every
                    // result to at least 19.
                    if (hero.Age > 19f)
                    {
                        // Indices 0, 1 and 2 are tried in that order, and the first positive count
                        // returns true. The result only says that some potion is held, not which
                        // one, so the caller still picks a stage for ZALVERO_Anti_result.
                        if (_Merchant.Inventory[0] > 0)
                        {
                            return true;
                        }
                        else if (_Merchant.Inventory[1] > 0)
                        {
                            return true;
                        }
                        else if (_Merchant.Inventory[2] > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return false;
                    }

                // Negative stages and stage 4 or higher come here. The hero argument is never read
                // on these paths.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Applies one potion of the given stage to the hero. Random1 picks the outcome band and
        /// Random2 and Random3 are year amounts, all supplied by the caller.
        /// </summary>
        internal static void ZALVERO_Anti_result(int stage, Hero hero, int Random1, int Random2, int Random3, ZALVERO_Merchant _Merchant)
        {
            // Captured before the switch so the notice reports the age the hero had before this
            // potion, truncated to whole years.
            int oldage = (int)hero.Age;
            // Default result used only if stage is outside 0 to 2; in that case no counter is
            // decremented and the hero is aged up by Random2.
            float newage = hero.Age + Random2;

            // Each of stages 0 to 2 subtracts one from its own Inventory index without testing the
            // count first. ZALVERO_HasAntiAging with the same stage is what reports whether one is
            // available.
            switch (stage)
            {
                // Example for stage 0: age 30, Random1 = 5 and Random2 = 3 land in the 2 to 7
                // band, giving newage 27. Random1 = 1 with Random3 = 4 would give 34 instead.
                case 0:
                    // The potion is consumed before the roll, so a "nothing happened" outcome
                    // still costs one.
                    _Merchant.Inventory[0] = _Merchant.Inventory[0] - 1;
                    // Stage 0 outcome: Random1 of 0 or 1 ages the hero up by Random3, 2 to 7 makes
                    // the hero younger by Random2, anything else changes nothing.
                    if (Random1 >= 0 && Random1 <= 1)
                    {
                        // Stage 0 adds Random3 when aging up and subtracts Random2 when aging
                        // down. Stage 1 below swaps the two, adding Random2 and subtracting
                        // Random3, so the same values give different results per stage.
                        newage = hero.Age + Random3;
                    }
                    else if (Random1 >= 2 && Random1 <= 7)
                    {
                        newage = hero.Age - Random2;
                    }
                    else
                    {
                        // This early return skips the floor, the birthday change and the age
                        // notice. Only this line is shown, while the potion count has already
                        // dropped by one.
                        InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm83}But nothing happened!").ToString()));
                        return;
                    }
                    break;

                case 1:
                    // Stage 1 outcome: only Random1 of 0 ages the hero up, 1 to 7 makes the hero
                    // younger by Random3, anything else changes nothing.
                    _Merchant.Inventory[1] = _Merchant.Inventory[1] - 1;
                    // Stage 1 has a single age-up value, 0, against seven age-down values, 1 to 7.
                    // Stage 0 has two against six, so for the same Random1 range stage 1 ages the
                    // hero up less often.
                    if (Random1 == 0)
                    {
                        newage = hero.Age + Random2;
                    }
                    else if (Random1 >= 1 && Random1 <= 7)
                    {
                        newage = hero.Age - Random3;
                    }
                    else
                    {
                        InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm83}But nothing happened!").ToString()));
                        return;
                    }
                    break;

                case 2:
                    // Stage 2 outcome: it never ages the hero up; Random1 of 0 to 7 makes the hero
                    // younger by Random3, anything else changes nothing.
                    _Merchant.Inventory[2] = _Merchant.Inventory[2] - 1;
                    // Example: age 40, Random1 = 3 and Random3 = 8 give 32. Random1 = 9 gives
                    // nothing and returns after the count has already dropped.
                    if (Random1 >= 0 && Random1 <= 7)
                    {
                        newage = hero.Age - Random3;
                    }
                    else
                    {
                        InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm83}But nothing happened!").ToString()));
                        return;
                    }
                    break;
            }

            // Floor of 19, matching the check in ZALVERO_HasAntiAging stage 3. Example: age 21 minus 5
            // gives 16, which is raised to 19. There is no upper cap when the hero is aged up.
            if (newage < 19f)
            {
                newage = 19f;
            }

            // The birthday is set newage years into the past, so the hero's age becomes newage.
            // The message below truncates it to a whole number.
            CampaignTime time = CampaignTime.YearsFromNow(-newage);
            // The birthday is rebuilt from the current time, so the day of the year of the old
            // birthday is not kept. Because hero.Age is a float, a fractional age carries through.
            // Example: 30.4 minus 3 puts the birthday 27.4 years back.
            hero.SetBirthDay(time);

            // Hero, Value1 and Value2 are set on this TextObject alone, not as global
            // MBTextManager variables, so this notice does not touch text used by other dialog
            // lines.
            TextObject text = new TextObject("{=mfywicsm82}{Hero} has been aged from {Value1} to {Value2}.");
            text.SetTextVariable("Hero", hero.Name);
            text.SetTextVariable("Value1", oldage);
            // Both ages are truncated for display. Example: 30.9 lowered by 1 to 29.9 is reported
            // as going from 30 to 29.
            text.SetTextVariable("Value2", (int)newage);
            InformationManager.DisplayMessage(new InformationMessage(text.ToString()));
        }

        /// <summary>
        /// These three helpers fetch the merchant behavior from the current campaign and expose the
        /// remaining count of one potion kind as dialog text.
        /// </summary>
        internal static bool ZALVERO_Anti0_Remain(out TextObject text)
        {
            // The merchant is looked up from the running campaign on each call, unlike
            // ZALVERO_HasAntiAging, which takes it as an argument. The count is wrapped in a
            // TextObject for dialog use, and true is returned so the caller's condition always
            // passes.
            int number = Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[0];

            text = new TextObject(number.ToString());
            return true;
        }

        internal static bool ZALVERO_Anti1_Remain(out TextObject text)
        {
            // Same lookup as ZALVERO_Anti0_Remain, for the kind at Inventory index 1.
            int number = Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[1];

            text = new TextObject(number.ToString());
            return true;
        }

        internal static bool ZALVERO_Anti2_Remain(out TextObject text)
        {
            // Same lookup, for the kind at Inventory index 2, the last one also read by
            // ZALVERO_HasAntiAging.
            int number = Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[2];

            text = new TextObject(number.ToString());
            return true;
        }

        /// <summary>
        /// The six ZALVERO14_K checks share one rule for their skill: the player needs 100 or more and
        /// the conversation partner 100 or less, so exactly 100 on both sides qualifies. The hint
        /// text is always returned so the dialog can show it when the option is disabled.
        /// </summary>
        internal static bool ZALVERO14_K1(out TextObject text)
        {
            // The nested tests amount to one AND. Example: player at 120 and partner at 80 passes;
            // partner at 101 fails, and player at 99 fails whatever the partner has.
            // OneToOneConversationHero is read without a null check, so this only works while a
            // one-to-one conversation is running.
            bool can = false;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.OneHanded) >= 100)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.OneHanded) <= 100)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }
            }
            else
            {
                can = false;
            }

            // text is assigned after the test on every path, as an out parameter requires, so the
            // hint is available whether can is true or false.
            text = new TextObject("{=mfywicsm48}Your one-handed weapon skill level must be 100 or higher, and the person being trained must have a corresponding skill level of 100 or lower.");
            return can;
        }

        internal static bool ZALVERO14_K2(out TextObject text)
        {
            bool can = false;
            // Same rule with the two-handed skill. The hint id is mfywicsm49, one after
            // ZALVERO14_K1's.
            if (Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded) >= 100)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.TwoHanded) <= 100)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }
            }
            else
            {
                can = false;
            }

            text = new TextObject("{=mfywicsm49}Your two-handed weapon skill level must be 100 or higher, and the person being trained must have a corresponding skill level of 100 or lower.");
            return can;
        }

        internal static bool ZALVERO14_K3(out TextObject text)
        {
            bool can = false;
            // Same rule with polearm. The K numbers continue the skill order that ZALVERO14_Result
            // uses for numbers 1 to 6, so K3 pairs with number 3.
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Polearm) >= 100)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Polearm) <= 100)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }
            }
            else
            {
                can = false;
            }

            text = new TextObject("{=mfywicsm50}Your polearm skill level must be 100 or higher, and the person being trained must have a corresponding skill level of 100 or lower.");
            return can;
        }

        internal static bool ZALVERO14_K4(out TextObject text)
        {
            bool can = false;
            // Same rule with bow, paired with ZALVERO14_Result number 4.
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Bow) >= 100)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Bow) <= 100)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }
            }
            else
            {
                can = false;
            }

            text = new TextObject("{=mfywicsm51}Your bow skill level must be 100 or higher, and the person being trained must have a corresponding skill level of 100 or lower.");
            return can;
        }

        internal static bool ZALVERO14_K5(out TextObject text)
        {
            bool can = false;
            // Same rule with crossbow, paired with ZALVERO14_Result number 5.
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Crossbow) >= 100)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Crossbow) <= 100)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }
            }
            else
            {
                can = false;
            }

            text = new TextObject("{=mfywicsm52}Your crossbow skill level must be 100 or higher, and the person being trained must have a corresponding skill level of 100 or lower.");
            return can;
        }

        internal static bool ZALVERO14_K6(out TextObject text)
        {
            bool can = false;
            // Same rule with throwing, paired with ZALVERO14_Result number 6, the last one with a
            // case there.
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Throwing) >= 100)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Throwing) <= 100)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }
            }
            else
            {
                can = false;
            }

            text = new TextObject("{=mfywicsm53}Your throwing level must be 100 or higher, and the person being trained must have a corresponding skill level of 100 or lower.");
            return can;
        }

        /// <summary>
        /// number 1 to 6 picks the same skill order as ZALVERO14_K1 to K6. XP granted is the player's
        /// skill times random. Example: 150 skill times 3 gives 450 XP. Any other number grants
        /// nothing but still applies the relation bonus below.
        /// </summary>
        internal static void ZALVERO14_Result(int number, int random)
        {
            // XP goes to the conversation partner, scaled by the player's skill rather than the
            // partner's. This method does not check the ZALVERO14_K limits again. A random of 0
            // grants no XP, but the relation step below still runs.
            switch (number)
            {
                case 1:
                    Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.OneHanded, Hero.MainHero.GetSkillValue(DefaultSkills.OneHanded) * random);
                    break;

                case 2:
                    Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.TwoHanded, Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded) * random);
                    break;

                case 3:
                    Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Polearm, Hero.MainHero.GetSkillValue(DefaultSkills.Polearm) * random);
                    break;

                case 4:
                    Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Bow, Hero.MainHero.GetSkillValue(DefaultSkills.Bow) * random);
                    break;

                case 5:
                    Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Crossbow, Hero.MainHero.GetSkillValue(DefaultSkills.Crossbow) * random);
                    break;

                case 6:
                    Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Throwing, Hero.MainHero.GetSkillValue(DefaultSkills.Throwing) * random);
                    break;
            }

            // Only female partners get +1 relation from training.
            if (Hero.OneToOneConversationHero.IsFemale)
            {
                // AlertMessage with 1 raises the relation by one and shows the increase notice.
                // The mood line never appears here because 1 is below the threshold of 5.
                ZALVERO_Library.AlertMessage(1, Hero.OneToOneConversationHero);
            }
        }

        /// <summary>
        /// Under one year the text reports whole days; from one year on it reports whole years,
        /// truncated, so 1.9 years shows as 1.
        /// </summary>
        internal static bool ZALVERO_HowLong(string firstmet, CampaignTime firstmettime)
        {
            // Example: 0.6 elapsed years picks the days text with the whole day count, while 2.7
            // elapsed years picks the years text and shows 2.
            TextObject comment;

            // Both branches set Settlement, and the chosen text is published as Howlongcomment for
            // the dialog to use.
            if (firstmettime.ElapsedYearsUntilNow < 1f)
            {
                comment = new TextObject("{=mfywicst75}We met for the first time in {Settlement}. We've worked together for {Days} days.");
                // Days and Years are global variables, and only the one matching the chosen text
                // is updated. The other keeps whatever an earlier call left in it.
                MBTextManager.SetTextVariable("Days", (int)firstmettime.ElapsedDaysUntilNow);
            }
            else
            {
                comment = new TextObject("{=mfywicst76}We met for the first time in {Settlement}. We've worked together for {Years} years.");
                MBTextManager.SetTextVariable("Years", (int)firstmettime.ElapsedYearsUntilNow);
            }
            MBTextManager.SetTextVariable("Settlement", firstmet, false);

            // comment itself holds no values for its placeholders. Settlement, Days and Years come
            // from the global variables set just above, so they must be set before the comment is
            // shown.
            MBTextManager.SetTextVariable("Howlongcomment", comment);
            return true;
        }

        /// <summary>
        /// Same day/year split as ZALVERO_HowLong, written to Howmarriedcomment.
        /// </summary>
        internal static bool ZALVERO_HowLongMarried(string marriedposition, CampaignTime marriedtime)
        {
            // Uses the same global Days, Years and Settlement variables as ZALVERO_HowLong. If
            // both run before a line is shown, the values of the later call are the ones in place.
            TextObject comment;

            if (marriedtime.ElapsedYearsUntilNow < 1f)
            {
                comment = new TextObject("{=mfywicst77}We got married in {Settlement}. We have been married for {Days} days.");
                MBTextManager.SetTextVariable("Days", (int)marriedtime.ElapsedDaysUntilNow);
            }
            else
            {
                comment = new TextObject("{=mfywicst78}We got married in {Settlement}. We have been married for {Years} years.");
                MBTextManager.SetTextVariable("Years", (int)marriedtime.ElapsedYearsUntilNow);
            }
            MBTextManager.SetTextVariable("Settlement", marriedposition, false);

            MBTextManager.SetTextVariable("Howmarriedcomment", comment);
            return true;
        }


        /// <summary>
        /// Changes the relation by amount and shows a notice. Zero counts as a decrease and shows "- 0".
        /// Female heroes also get a mood line when the change is 5 or more in either direction.
        /// </summary>
        internal static void AlertMessage(int amount, Hero hero)
        {
            // Writes the relation as current value plus amount; any bounds are left to
            // SetPersonalRelation.
            Hero.MainHero.SetPersonalRelation(hero, Hero.MainHero.GetRelation(hero) + amount);
            // Example: amount -3 takes the else branch and shows a decrease of 3 through Math.Abs.
            // Amount 7 shows an increase of 7.
            if (amount > 0)
            {
                TextObject textObject = new TextObject("{=mfywicsm27}Your relationship with {Hero} has increased. (+ {MalValue})", null);
                textObject.SetTextVariable("Hero", hero.Name);
                textObject.SetTextVariable("MalValue", amount);
                // The hero's CharacterObject goes with the notice so it is tied to that hero; the
                // same arguments are used for the decrease notice below.
                MBInformationManager.AddQuickInformation(textObject, 1000, hero.CharacterObject, null, "");
            }
            else
            {
                TextObject textObject = new TextObject("{=mfywicsm28}Your relationship with {Hero} has decreased. (- {MalValue})", null);
                textObject.SetTextVariable("Hero", hero.Name);
                textObject.SetTextVariable("MalValue", Math.Abs(amount));
                MBInformationManager.AddQuickInformation(textObject, 1000, hero.CharacterObject, null, "");
            }
            // The mood line is added on top of the relation notice. Changes from -4 to 4 show only
            // the notice, and both returns simply end the method, since nothing follows.
            if (hero.IsFemale)
            {
                if (amount >= 5)
                {
                    InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm29}She seems to like.").ToString()));
                    return;
                }
                else if (amount <= -5)
                {
                    InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm30}She seems to dislike.").ToString()));
                    return;
                }
            }
        }
    }
}
