/*
 * Registers a "tell me your story again" branch for fourteen companion characters. Each branch is
 * a fixed five-line monologue built with the campaign conversation system. Every branch starts as
 * a player option under the shared "mfywicmain" state, and a per-character condition delegate
 * gates it, so which options are offered depends on those conditions. Within a branch, each line's
 * output token equals the next line's input token, and that is what chains the lines into one
 * linear sequence. All fourteen sequences end on the common "mfywicstoryend1" closing line, whose
 * consequence Thanks runs as the conversation moves on to "mfywicenter".
 */
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.Core;
using TaleWorlds.CampaignSystem.ComponentInterfaces;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.MountAndBlade;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Only registers lines with the starter; during a conversation, the only code from here
        /// that runs is the delegates passed in. Each call takes an id, an input token, an output
        /// token, localized text, a condition and a consequence. Every character uses its own
        /// numeric block: 000s for the first, 010s for the second, and so on up to the 130s. This
        /// keeps tokens apart, and reusing a token from another block would splice two stories
        /// together. All fourteen player prompts share the text id mfywicpl01 and the input
        /// "mfywicmain", so only their conditions tell them apart.
        /// </summary>
        private void WICComment02(CampaignGameStarter starter)
        {

            //소나델
            starter.AddPlayerLine(
                "mfywicstory000",
                "mfywicmain",
                "mfywicstory001",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsSonadel,
                null);
            // Consumes "mfywicstory001", the output of the player option above, so it is reached
            // only after IsSonadel let that option be offered. A null condition leaves this line
            // always eligible once its token is current.
            starter.AddDialogLine(
                "mfywicstory001",
                "mfywicstory001",
                "mfywicstory002",
                "{=mfyline000}My name is Sonadel. I'm helping my parents, who are blacksmiths.",
                null,
                null);
            // The input token here must equal the previous line's output; if either side were
            // renamed alone, the previous line would have no follower under this branch.
            starter.AddDialogLine(
                "mfywicstory002",
                "mfywicstory002",
                "mfywicstory003",
                "{=mfyline001}But lately, I'm starting to get tired of it. It's my wish to see the wider world.",
                null,
                null);
            // Neither condition nor consequence is set, so this step only moves the state from
            // token 003 to 004 and changes no game data.
            starter.AddDialogLine(
                "mfywicstory003",
                "mfywicstory003",
                "mfywicstory004",
                "{=mfyline002}Although my father didn't teach me smithing, I know how to do it a little!",
                null,
                null);
            // The braced prefix is a localization id: the engine shows the translated string for
            // that id and falls back to the inline English only when none exists. Editing the
            // English alone therefore leaves translated output unchanged.
            starter.AddDialogLine(
                "mfywicstory004",
                "mfywicstory004",
                "mfywicstory005",
                "{=mfyline003}I was in charge of trading and managing the store instead of my parents. I'm sure I'll be of help.",
                null,
                null);
            // Closes Sonadel's chain by outputting "mfywicstoryend1", the token of the shared
            // closing line at the bottom of the method. Its text id jumps from mfyline003 to
            // mfyline006; lookup is by exact id, so any renumbering has to be matched in the
            // translation data.
            starter.AddDialogLine(
                "mfywicstory005",
                "mfywicstory005",
                "mfywicstoryend1",
                "{=mfyline006}If I have a chance, I would like to work in your party. I made my sword without my father's knowledge for a day like this!",
                null,
                null);

            //아네트
            starter.AddPlayerLine(
                "mfywicstory010",
                "mfywicmain",
                "mfywicstory011",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsAnette,
                null);
            // Anette's chain repeats the same shape in the 010 block. The option gated by IsAnette
            // outputs "mfywicstory011", and this line consumes it.
            starter.AddDialogLine(
                "mfywicstory011",
                "mfywicstory011",
                "mfywicstory012",
                "{=mfyline010}I'm Anette...",
                null,
                null);
            // Step two of five. The id, input token and output token follow the rule used
            // throughout: id equals input, and output is the input plus one (012 to 013).
            starter.AddDialogLine(
                "mfywicstory012",
                "mfywicstory012",
                "mfywicstory013",
                "{=mfyline011}I joined a group of people selling things to the town with the permission of my parents and my village.",
                null,
                null);
            // Plain pass-through line, with no condition and no consequence.
            starter.AddDialogLine(
                "mfywicstory013",
                "mfywicstory013",
                "mfywicstory014",
                "{=mfyline012}But there was a war and I couldn't go back.",
                null,
                null);
            // Hands on to token 015, the last NPC line of this block.
            starter.AddDialogLine(
                "mfywicstory014",
                "mfywicstory014",
                "mfywicstory015",
                "{=mfyline013}And when I went back, the village was burning and that's why I'm here now.",
                null,
                null);
            // Outputs the shared end token. Token and text ids are numbered separately here: the
            // token ends in 5 while the text id is mfyline016, the same offset as in the first
            // block.
            starter.AddDialogLine(
                "mfywicstory015",
                "mfywicstory015",
                "mfywicstoryend1",
                "{=mfyline016}To be honest, I have no place to go. Although I have not learned any special skills other than how to handle farm equipment, I am ready to learn hard.",
                null,
                null);

            //치아나
            starter.AddPlayerLine(
                "mfywicstory020",
                "mfywicmain",
                "mfywicstory021",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsQiana,
                null);
            // Qiana's block starts at 020. This line is only reachable through the option gated by
            // IsQiana, because no other line in the method outputs "mfywicstory021".
            starter.AddDialogLine(
                "mfywicstory021",
                "mfywicstory021",
                "mfywicstory022",
                "{=mfyline020}My name is Qiana. Obviously, I was a girl from an ordinary peasant family.",
                null,
                null);
            // Continues 022 to 023 with no extra gating, since the branch condition was already
            // checked once at the player option.
            starter.AddDialogLine(
                "mfywicstory022",
                "mfywicstory022",
                "mfywicstory023",
                "{=mfyline021}But my father was not one who endured much injustice between duty and distribution, ordinary days ended suddenly.",
                null,
                null);
            // The NPC speaks this line and the one before it back to back; no player line sits
            // between them, so the player only advances the text.
            starter.AddDialogLine(
                "mfywicstory023",
                "mfywicstory023",
                "mfywicstory024",
                "{=mfyline022}I had to survive in nature. Father brought me food sometimes from places I didn't know.",
                null,
                null);
            // Links token 024 to 025; the story still has one more line before the shared ending.
            starter.AddDialogLine(
                "mfywicstory024",
                "mfywicstory024",
                "mfywicstory025",
                "{=mfyline023}One day while sleeping in the cave, with a loud commotion, my father suddenly kicked me out, giving me a bow and arrow.",
                null,
                null);
            // Last Qiana line, sending the conversation to "mfywicstoryend1" just as every other
            // branch does.
            starter.AddDialogLine(
                "mfywicstory025",
                "mfywicstory025",
                "mfywicstoryend1",
                "{=mfyline026}I'm surviving somehow so far, but I don't want to go the way my father walked.",
                null,
                null);

            //미나
            starter.AddPlayerLine(
                "mfywicstory030",
                "mfywicmain",
                "mfywicstory031",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsMina,
                null);
            // Mina's block, 030 series. The option above is gated by IsMina and feeds
            // "mfywicstory031" into this line.
            starter.AddDialogLine(
                "mfywicstory031",
                "mfywicstory031",
                "mfywicstory032",
                "{=mfyline030}I know it sounds weird, but listen.",
                null,
                null);
            // Second of five lines; the id and input token are identical, which is the convention
            // every story line here keeps.
            starter.AddDialogLine(
                "mfywicstory032",
                "mfywicstory032",
                "mfywicstory033",
                "{=mfyline031}I definitely think I was in this world before but I have a faint memory.",
                null,
                null);
            // No condition is attached, so once token 033 is current this line is the one
            // registered for it in the block.
            starter.AddDialogLine(
                "mfywicstory033",
                "mfywicstory033",
                "mfywicstory034",
                "{=mfyline032}I don't really care anyway, but there are some people who remember me for some reason.",
                null,
                null);
            // Advances to 035. The text id mfyline033 sits three below the token number, which
            // shows how the two numberings drift apart.
            starter.AddDialogLine(
                "mfywicstory034",
                "mfywicstory034",
                "mfywicstory035",
                "{=mfyline033}But the problem is not only that, but I don't remember everything.",
                null,
                null);
            // Ends Mina's monologue and joins the shared closing line.
            starter.AddDialogLine(
                "mfywicstory035",
                "mfywicstory035",
                "mfywicstoryend1",
                "{=mfyline036}I think I'll get used to it soon if you help.",
                null,
                null);

            //벨라도나
            starter.AddPlayerLine(
                "mfywicstory040",
                "mfywicmain",
                "mfywicstory041",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsBelladonna,
                null);
            // Belladonna's block, 040 series, entered through the option gated by IsBelladonna.
            // The spoken name's spelling comes only from the text and its translation; it plays no
            // part in the lookup.
            starter.AddDialogLine(
                "mfywicstory041",
                "mfywicstory041",
                "mfywicstory042",
                "{=mfyline040}My name is Belladona. Sadly, I was kicked out of my village.",
                null,
                null);
            // Pure narrative step from 042 to 043.
            starter.AddDialogLine(
                "mfywicstory042",
                "mfywicstory042",
                "mfywicstory043",
                "{=mfyline041}I accidentally gave the villagers something else instead of the original herbs.",
                null,
                null);
            // Continues the same speaker; the NPC keeps the turn because the output token leads to
            // another dialog line rather than a player line.
            starter.AddDialogLine(
                "mfywicstory043",
                "mfywicstory043",
                "mfywicstory044",
                "{=mfyline042}But it's not my fault! The group of girls my age who were jealous must have set me up.",
                null,
                null);
            // Leads into 045, the final line of this block.
            starter.AddDialogLine(
                "mfywicstory044",
                "mfywicstory044",
                "mfywicstory045",
                "{=mfyline043}Suddenly, rumors spread that I was a red-haired witch, and I had to run away before the witch hunt began.",
                null,
                null);
            // Final line of this block: it outputs "mfywicstoryend1", so Thanks will run next
            // through the closing line.
            starter.AddDialogLine(
                "mfywicstory045",
                "mfywicstory045",
                "mfywicstoryend1",
                "{=mfyline046}I know how to distinguish and deal with herbs even though I haven't learned them formally.",
                null,
                null);

            //린다
            starter.AddPlayerLine(
                "mfywicstory050",
                "mfywicmain",
                "mfywicstory051",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsLinda,
                null);
            // Linda's block, 050 series, gated by IsLinda on the player option.
            starter.AddDialogLine(
                "mfywicstory051",
                "mfywicstory051",
                "mfywicstory052",
                "{=mfyline050}I used to work in the next town inn.",
                null,
                null);
            // Links 052 to 053 and carries no delegates.
            starter.AddDialogLine(
                "mfywicstory052",
                "mfywicstory052",
                "mfywicstory053",
                "{=mfyline051}However, the inn have more and more customers, so are starting to have too much work.",
                null,
                null);
            // The same structure as the other blocks: five NPC lines, of which this is the third.
            starter.AddDialogLine(
                "mfywicstory053",
                "mfywicstory053",
                "mfywicstory054",
                "{=mfyline052}I didn't know, but before I knew it, the name of the inn started to be called the Big Linda Inn.",
                null,
                null);
            // Moves to token 055.
            starter.AddDialogLine(
                "mfywicstory054",
                "mfywicstory054",
                "mfywicstory055",
                "{=mfyline053}Then I just happened to be having less fun, and I just decided to quit.",
                null,
                null);
            // Last line of Linda's story; the text id mfyline056 again keeps the "+1 after 3"
            // offset from the token.
            starter.AddDialogLine(
                "mfywicstory055",
                "mfywicstory055",
                "mfywicstoryend1",
                "{=mfyline056}I have money to eat for the time being, so I'll think about traveling if you have any suggestions for a little more money.",
                null,
                null);

            //아드리안
            starter.AddPlayerLine(
                "mfywicstory060",
                "mfywicmain",
                "mfywicstory061",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsAdrianne,
                null);
            // Adrianne's block, 060 series. Its entry token "mfywicstory061" is produced only by
            // the option gated by IsAdrianne.
            starter.AddDialogLine(
                "mfywicstory061",
                "mfywicstory061",
                "mfywicstory062",
                "{=mfyline060}My name is Adrianne, and my father, a woodcutter, taught me how to chop wood with an axe.",
                null,
                null);
            // Step two; changing its output token would detach the remaining three lines of this
            // story.
            starter.AddDialogLine(
                "mfywicstory062",
                "mfywicstory062",
                "mfywicstory063",
                "{=mfyline061}Later, it turned out, my father didn't learn how to use an axe by cutting down woods.",
                null,
                null);
            // Narrative line with no condition; the branch gating happens solely at the player
            // option.
            starter.AddDialogLine(
                "mfywicstory063",
                "mfywicstory063",
                "mfywicstory064",
                "{=mfyline062}My father wasn't just one or two enemies around him. He was eventually killed one day by his enemies.",
                null,
                null);
            // Passes the turn on to 065.
            starter.AddDialogLine(
                "mfywicstory064",
                "mfywicstory064",
                "mfywicstory065",
                "{=mfyline063}Before they killed my father and then stormed my house, I held up my father's axe in the house.",
                null,
                null);
            // Final Adrianne line, which routes into the shared closing line.
            starter.AddDialogLine(
                "mfywicstory065",
                "mfywicstory065",
                "mfywicstoryend1",
                "{=mfyline066}No, I prepared for a fight, but somehow they didn't attack me. I guess they thought their revenge was over. I was kicked out of my village instead.",
                null,
                null);

            //로라
            starter.AddPlayerLine(
                "mfywicstory070",
                "mfywicmain",
                "mfywicstory071",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsLaura,
                null);
            // Laura's block, 070 series, reached after IsLaura allows the player option.
            starter.AddDialogLine(
                "mfywicstory071",
                "mfywicstory071",
                "mfywicstory072",
                "{=mfyline070}My name is Laura.",
                null,
                null);
            // Second line, 072 to 073.
            starter.AddDialogLine(
                "mfywicstory072",
                "mfywicstory072",
                "mfywicstory073",
                "{=mfyline071}My parents are engineers who build large structures.",
                null,
                null);
            // Third line; like the others it neither checks nor changes game state.
            starter.AddDialogLine(
                "mfywicstory073",
                "mfywicstory073",
                "mfywicstory074",
                "{=mfyline072}They started a new project in this town, so I'm here, too.",
                null,
                null);
            // Fourth line, feeding token 075.
            starter.AddDialogLine(
                "mfywicstory074",
                "mfywicstory074",
                "mfywicstory075",
                "{=mfyline073}Meeting you must be the beginning of a new job for me. I can and should do my part now.",
                null,
                null);
            // Finishes Laura's chain at "mfywicstoryend1".
            starter.AddDialogLine(
                "mfywicstory075",
                "mfywicstory075",
                "mfywicstoryend1",
                "{=mfyline076}I learned techniques, but I was also in charge of procuring the necessary items from my parents' business.",
                null,
                null);

            //오드리
            starter.AddPlayerLine(
                "mfywicstory080",
                "mfywicmain",
                "mfywicstory081",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsAudre,
                null);
            // Audre's block, 080 series, gated by IsAudre.
            starter.AddDialogLine(
                "mfywicstory081",
                "mfywicstory081",
                "mfywicstory082",
                "{=mfyline080}I think you've heard of my clan's name once.",
                null,
                null);
            // Links 082 to 083.
            starter.AddDialogLine(
                "mfywicstory082",
                "mfywicstory082",
                "mfywicstory083",
                "{=mfyline081}Already have a lot to eat at home, but I don't know why my parents keep trying to kick me out.",
                null,
                null);
            // Passes on to 084.
            starter.AddDialogLine(
                "mfywicstory083",
                "mfywicstory083",
                "mfywicstory084",
                "{=mfyline082}So I was forced to come outside by my parents to see the world.",
                null,
                null);
            // The NPC asks a question here, but the output goes straight to another dialog line,
            // so no player answer is offered. The next NPC line follows directly.
            starter.AddDialogLine(
                "mfywicstory084",
                "mfywicstory084",
                "mfywicstory085",
                "{=mfyline083}Are you running a party by any chance?",
                null,
                null);
            // Ends Audre's branch through the shared end token.
            starter.AddDialogLine(
                "mfywicstory085",
                "mfywicstory085",
                "mfywicstoryend1",
                "{=mfyline086}I hope the party I'm going to participate in is a troop where don't run out of food.",
                null,
                null);

            //수란
            starter.AddPlayerLine(
                "mfywicstory090",
                "mfywicmain",
                "mfywicstory091",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsSuLan,
                null);
            // Su Lan's block, 090 series, entered through the IsSuLan option.
            starter.AddDialogLine(
                "mfywicstory091",
                "mfywicstory091",
                "mfywicstory092",
                "{=mfyline090}People in my hometown don't feel the need for engineering at all.",
                null,
                null);
            // Continues 092 to 093.
            starter.AddDialogLine(
                "mfywicstory092",
                "mfywicstory092",
                "mfywicstory093",
                "{=mfyline091}I like to shoot arrows on horseback, but I'm also interested in researching and producing them.",
                null,
                null);
            // Plain narrative step into 094.
            starter.AddDialogLine(
                "mfywicstory093",
                "mfywicstory093",
                "mfywicstory094",
                "{=mfyline092}I came here to study because it's hard to study like this near my house.",
                null,
                null);
            // Hands on to 095, the last line before the shared ending.
            starter.AddDialogLine(
                "mfywicstory094",
                "mfywicstory094",
                "mfywicstory095",
                "{=mfyline093}But it's hard to make money here, so at this rate, I have to quit quickly and go back.",
                null,
                null);
            // Outputs "mfywicstoryend1"; its text id mfyline096 follows the same offset seen in
            // each earlier block.
            starter.AddDialogLine(
                "mfywicstory095",
                "mfywicstory095",
                "mfywicstoryend1",
                "{=mfyline096}Anyway, I need work. Even more so if it's something I can gain experience with.",
                null,
                null);

            //카레나
            starter.AddPlayerLine(
                "mfywicstory100",
                "mfywicmain",
                "mfywicstory101",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsKally,
                null);
            // Kally's block, 100 series. The tokens move to three digits after the decimal
            // pattern, as in "mfywicstory101". It is reached through the option gated by IsKally.
            starter.AddDialogLine(
                "mfywicstory101",
                "mfywicstory101",
                "mfywicstory102",
                "{=mfyline100}I was a caravan guard, but I had to run away after meeting a large band of bandits.",
                null,
                null);
            // Links 102 to 103.
            starter.AddDialogLine(
                "mfywicstory102",
                "mfywicstory102",
                "mfywicstory103",
                "{=mfyline101}I followed their trail and reported it to the lord, but he didn't care.",
                null,
                null);
            // Narrative step without delegates.
            starter.AddDialogLine(
                "mfywicstory103",
                "mfywicstory103",
                "mfywicstory104",
                "{=mfyline102}So I had no choice but to go to a hideout to save those caught alone and come back injured.",
                null,
                null);
            // Leads into 105.
            starter.AddDialogLine(
                "mfywicstory104",
                "mfywicstory104",
                "mfywicstory105",
                "{=mfyline103}Our caravan is gone, so I don't know what to do.",
                null,
                null);
            // Closes Kally's story and joins the common ending.
            starter.AddDialogLine(
                "mfywicstory105",
                "mfywicstory105",
                "mfywicstoryend1",
                "{=mfyline106}I'm good at tracking enemies and I know how to deal with horse-riding weapons.",
                null,
                null);

            //펜넬라
            starter.AddPlayerLine(
                "mfywicstory110",
                "mfywicmain",
                "mfywicstory111",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsFenella,
                null);
            // Fenella's block, 110 series, gated by IsFenella.
            starter.AddDialogLine(
                "mfywicstory111",
                "mfywicstory111",
                "mfywicstory112",
                "{=mfyline110}I learned medicine from surgeons and South area's scholars.",
                null,
                null);
            // Second of five, 112 to 113.
            starter.AddDialogLine(
                "mfywicstory112",
                "mfywicstory112",
                "mfywicstory113",
                "{=mfyline111}But in recent years, there's been a lot of wars, so we have all been called somewhere, and so have I.",
                null,
                null);
            // Continues into 114.
            starter.AddDialogLine(
                "mfywicstory113",
                "mfywicstory113",
                "mfywicstory114",
                "{=mfyline112}After going through several caravans to and from the village, I came too far.",
                null,
                null);
            // Passes on to 115.
            starter.AddDialogLine(
                "mfywicstory114",
                "mfywicstory114",
                "mfywicstory115",
                "{=mfyline113}Now, I want to work in one place, not just a wandering.",
                null,
                null);
            // Final Fenella line, routing to "mfywicstoryend1".
            starter.AddDialogLine(
                "mfywicstory115",
                "mfywicstory115",
                "mfywicstoryend1",
                "{=mfyline116}I've learned not only medicine, but also the trading skills of caravans.",
                null,
                null);

            //라재나
            starter.AddPlayerLine(
                "mfywicstory120",
                "mfywicmain",
                "mfywicstory121",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsLayana,
                null);
            // Layana's block, 120 series, entered through the IsLayana option.
            starter.AddDialogLine(
                "mfywicstory121",
                "mfywicstory121",
                "mfywicstory122",
                "{=mfyline120}I've never stopped fighting since I was a kid.",
                null,
                null);
            // Links 122 to 123.
            starter.AddDialogLine(
                "mfywicstory122",
                "mfywicstory122",
                "mfywicstory123",
                "{=mfyline121}I had to survive these chaotic times and I learned sword and archery.",
                null,
                null);
            // Moves on to 124.
            starter.AddDialogLine(
                "mfywicstory123",
                "mfywicstory123",
                "mfywicstory124",
                "{=mfyline122}Right now, I'm doing anything that makes money.",
                null,
                null);
            // Another NPC question with no player reply step: token 125 goes directly to the next
            // NPC line.
            starter.AddDialogLine(
                "mfywicstory124",
                "mfywicstory124",
                "mfywicstory125",
                "{=mfyline123}Would an introduction be enough?",
                null,
                null);
            // Ends Layana's chain at the shared end token.
            starter.AddDialogLine(
                "mfywicstory125",
                "mfywicstory125",
                "mfywicstoryend1",
                "{=mfyline126}I don't like talking about myself.",
                null,
                null);

            //요셀린
            starter.AddPlayerLine(
                "mfywicstory130",
                "mfywicmain",
                "mfywicstory131",
                "{=mfywicpl01}Tell me the story you told me when we first met.",
                IsYoselin,
                null);
            // Yoselin's block, 130 series, the last one. It is reached through the option gated by
            // IsYoselin.
            starter.AddDialogLine(
                "mfywicstory131",
                "mfywicstory131",
                "mfywicstory132",
                "{=mfyline130}I left my village a few years ago. But my mercenary life with my dad was more suitable for me.",
                null,
                null);
            // Links 132 to 133.
            starter.AddDialogLine(
                "mfywicstory132",
                "mfywicstory132",
                "mfywicstory133",
                "{=mfyline131}Even in the group where my dad was, I was recognized for my skills, but the problem was a shameless woman.",
                null,
                null);
            // Moves on to 134.
            starter.AddDialogLine(
                "mfywicstory133",
                "mfywicstory133",
                "mfywicstory134",
                "{=mfyline132}She kept framing my dad behind back for not following. I got angry and asked for a duel, but I lost.",
                null,
                null);
            // Long narrative step into 135. Its length affects only the displayed text and not the
            // token chain.
            starter.AddDialogLine(
                "mfywicstory134",
                "mfywicstory134",
                "mfywicstory135",
                "{=mfyline133}As soon as the defeat was confirmed and she insulted me, her neck was suddenly cut off in front of my eyes. Dad was a gentle person, unlike me, so I was surprised.",
                null,
                null);
            // Last story line of the method. Like the other thirteen final lines, it outputs
            // "mfywicstoryend1", so the shared closing line below and its Thanks consequence run
            // for every story.
            starter.AddDialogLine(
                "mfywicstory135",
                "mfywicstory135",
                "mfywicstoryend1",
                "{=mfyline136}We ended up being kicked out. Dad found a new wife in the meantime and settled down in a village. But I find this life more interesting.",
                null,
                null);

            //이야기 마무리
            starter.AddDialogLine(
                "mfywicstoryend1",
                "mfywicstoryend1",
                "mfywicenter",
                "{=mfywicst03}Thank you for your interest in my story.",
                null,
                Thanks);

            
        }
    }
}
