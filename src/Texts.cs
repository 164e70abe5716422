/*
 * Fills static lookup tables of game text and per-map numbers when the component wakes. They cover
 * map names and descriptions, a number per map, upgrade help, hero and enemy biographies, and hero
 * ability summaries and names. Because the arrays are static, every reader shares them. They stay
 * null until some Texts instance wakes, and each later Awake replaces them with new arrays.
 * Parallel arrays share an index: Mapas, Descripcion and DescripcionChallenge by map (0 to 19),
 * and Heroes, InfoAvatars and NombreAvatars by hero (0 to 7).
 */
using UnityEngine;

public class Texts : MonoBehaviour
{
	
	
	/// <summary>
	/// Twenty map titles. Blank lines in Awake group them in fives, so index 5 starts the second
	/// group and index 15 the last.
	/// </summary>
	public static string[] Mapas;
	/// <summary>
	/// Map descriptions with the same index as Mapas. \n marks an explicit line break inside an
	/// entry.
	/// </summary>
	public static string[] Descripcion;
	/// <summary>
	/// One integer per map with the same index as Mapas. Despite the name, it holds numbers, not
	/// text.
	/// </summary>
	public static int[] DescripcionChallenge;
	/// <summary>
	/// Help text for 13 upgrades, readable at indices 0 to 12.
	/// </summary>
	public static string[] Upgrades;
	/// <summary>
	/// Eighteen enemy descriptions, indexed on their own rather than by map or hero.
	/// </summary>
	public static string[] Enemies;
	/// <summary>
	/// Hero biographies, one per hero, in the same order as NombreAvatars.
	/// </summary>
	public static string[] Heroes;
	public static string[] Tips;
	/// <summary>
	/// One short ability summary per hero. Each ends in an open label such as "Attack: " with
	/// nothing after it.
	/// </summary>
	public static string[] InfoAvatars;
	
	/// <summary>
	/// Hero display names, sharing the index of Heroes and InfoAvatars.
	/// </summary>
	public static string[] NombreAvatars;
	
	/// <summary>
	/// Allocates fresh arrays on each call, so code that kept a reference from an earlier Awake
	/// still sees the old arrays.
	/// </summary>
	void Awake()
	{
		// Exactly 20 slots, so adding a map means growing Mapas, Descripcion and
		// DescripcionChallenge together; writing index 20 would throw.
		Mapas = new string[20];
		
			// Indices 0 to 4, the first group of five names.
			Mapas[ 0] = "Ancient Ruins";
			Mapas[ 1] = "Underground Tunnels";
			Mapas[ 2] = "Firefly Valley";
			Mapas[ 3] = "The Great Tree";
			Mapas[ 4] = "Frozen Waterfall";
			
			
			// Indices 5 to 9, the second group.
			Mapas[ 5] = "Enchanted Rocks";
			Mapas[ 6] = "Frozen River";
			Mapas[ 7] = "Ice Prison";
			Mapas[ 8] = "The Dock";
			Mapas[ 9] = "Beneath the waves";
			
			// Indices 10 to 14, the third group.
			Mapas[10] = "Banana Paradise";
			Mapas[11] = "Giant Nest";
			Mapas[12] = "Lava Streams";
			Mapas[13] = "Labyrinth";
			Mapas[14] = "Abandoned Mine";
			
			// Indices 15 to 19, the last group.
			Mapas[15] = "Volcano Cavern";
			Mapas[16] = "The Canyon";
			Mapas[17] = "The Worst Gift ";
			Mapas[18] = "Crystal Valley";
			Mapas[19] = "Sacred Fountain";
			
		
		// Kept at 20 slots so Descripcion[i] exists for every Mapas[i].
		Descripcion = new string[20];	
			
			// The + joins between literals are folded into one string at compile time, and \n
			// forces a line break where the text is shown.
			Descripcion[ 0] = "This is where the Dark King used his dark magic to summon his army of monsters.\n" +
								"Let's destroy them before they reach the castle!";
			
			// The descriptions read as one continuing story, so index order is also story order;
			// reordering maps means reordering these entries too.
			Descripcion[ 1] = "We won the first battle, but the war goes on. \n" +
								"Strange noises come from below the earth.\n" +
								"We could be walking into an ambush, be careful!";
			
			Descripcion[ 2] = "The most quiet and beautiful place of the woods is plagued\n" +
								"with monsters.\n" +
								"Stop them from destroying it!";
			
			Descripcion[ 3] = "Trees appear to be vanishing from the woods!\n" +
								"It's rumoured  that the Frightful Cyclops has been awakened.\n" +
								"You better be ready!";
			
			Descripcion[ 4] = "The Ancient Forest is safe, but that's just the beginning.\n" +
								"It's freezing out here, but nothing will stop our enemies and there's no time to waste.";
			
			// From here several entries join fragments that end in spaces rather than \n, leaving
			// line wrapping to whatever displays the text.
			Descripcion[ 5] = "The worst seems to be over, but there's something strange " +
								"with the rocks in this place. It seems that something " +
								"has detached from them..." +
								"We better go check it out.";	
			
			Descripcion[ 6] = "The stillness of this frozen world makes it look so peaceful, " +
								"but a group of monsters have followed us and it's " +
								"swiftly approaching. Attack them while they cross the bridges.";
			
			Descripcion[ 7] = "The Powerful Yeti has broken free from his ice prison and it's " +
								"rampaging through the nearby villages. It is our duty to find " +
								"the beast and slay him to save these hills.";
			
			// This entry mixes both styles: spaces between fragments, then a \n before its last
			// sentence.
			Descripcion[ 8] = "We have arrived at the Lost Island. After the tough battles at " +
								"Frozen Hills this is the perfect place for a break! \n" +
								"If there weren't any monsters around, of course.";
			
			Descripcion[ 9] = "Mysterious bubbles emerge from the pond by the castle. \n" +
								"There must be creatures hiding beneath the surface. \n" +
								"Secure the area to avoid any surprises!";
			
			Descripcion[10] = "This place is heavenly! \n" +
								"Why would the Dark King want to destroy this paradise?\n" +
								"Don't allow any creature to reach the castle!";
			
			Descripcion[11] = "Some Goblins have stolen the Majestic Gryphon's eggs. " +
								"The half-eagle half-lion has gone mad and began attacking " +
								"anyone near her nest. Be extra cautious and keep an eye on the sky!";
			
			Descripcion[12] = "Lava streams are a natural barrier against enemies, but the evil creatures " +
								"have managed to cross through them.\n" +
								"It won't be easy to protect this area, but we can't fail!";
			
			Descripcion[13] = "Legend has it that this labyrinth is inhabited by fierce beasts " +
								"called Minotaurs. We can only rush to the exit and hope " +
								"that the Dark King hasn't put them on his side.";

			Descripcion[14] = "This place is creepy! There are lots of stories regarding these forsaken mines " +
								"and its endless tunnels. \n" +
								"We must overcome fear and keep on going!";
			
			Descripcion[15] = "Good news, we are one step away from saving this world.\n" +
								"Bad news, big part of the Mystic Dragon's treasure has gone missing " +
								"and there's nothing worse than an angry dragon.";
			
			Descripcion[16] = "Few animals have entered these sacred lands. Yet, evil forces seem " +
								"to be all over the place.\n" + 
								"Go through the canyon and be careful not to fall into the abyss.";
			
			Descripcion[17] = "The Orcs have sent us a mysterious present. There's no doubt it's a trap, " +
								"but we won't fall in it! \n" +
								"Let's reinforce the castle entrance just to be sure.";
			
			Descripcion[18] = "This has to be the most beautiful landscape in the whole world, " +
								"too bad our enemies can't appreciate the beauty of crystals.\n" +
								"Let's finish them before this place gets destroyed!";
			
			// Index 19 is the last map and pairs with "Sacred Fountain" in Mapas and with
			// DescripcionChallenge[19].
			Descripcion[19] = "This is where all of the world's mana is generated. " +
								"If it ends in the Dark King's hands no one will be able to stop him.\n" +
								"It's time to face him and free the world of this menace. Charge!";
			
		// Sized 20 to match Mapas, so each map index has exactly one value.
		DescripcionChallenge = new int[20];
		
					// Values climb by 10000 every two maps, from 100000 at indices 0 and 1 to
					// 160000 at indices 13 and 14. Index 12 is the exception at 110000.
					DescripcionChallenge[0] = 100000;
					DescripcionChallenge[1] = 100000;
					DescripcionChallenge[2] = 110000;
					DescripcionChallenge[3] = 110000;
					DescripcionChallenge[4] = 120000;
					
					DescripcionChallenge[5] = 120000;
					DescripcionChallenge[6] = 130000;
					DescripcionChallenge[7] = 130000;
					DescripcionChallenge[8] = 140000;
					DescripcionChallenge[9] = 140000;
			
					DescripcionChallenge[10] = 150000;
					DescripcionChallenge[11] = 150000;
					DescripcionChallenge[12] = 110000;
					DescripcionChallenge[13] = 160000;
					DescripcionChallenge[14] = 160000;
					
					// Indices 15 and 16 stay at 150000, then indices 17 to 19 fall below the
					// 100000 of index 0, to 85000, 80000 and 83000.
					DescripcionChallenge[15] = 150000;
					DescripcionChallenge[16] = 150000;
					DescripcionChallenge[17] = 85000;
					DescripcionChallenge[18] = 80000;
					DescripcionChallenge[19] = 83000;
			
			
			
			// 13 slots, so any upgrade index from 0 to 12 is valid and 13 would throw.
			Upgrades = new string[13];
			
			// Entries 0 to 5 describe abilities the player triggers during play; entries 6 to 12
			// describe stat increases.
			Upgrades[0] ="Click and drag the mouse over the enemies you want to attack and a rain "+
						"of poisoned arrows will fall upon them. \n"+
						"Tip: The arrows are divided on the amount of enemies you select.\n"+
						"Upgrading means more arrows, damage and time!";
			
			// \n\n leaves a blank line between the description, the tip and the upgrade note.
			Upgrades[1] = "Instantly freezes random enemies. Click on them to destroy them before the ice melts. \n\n"+
							"Tip: Not very effective against Sub Bosses and Final Bosses.\n\n"+
							"Upgrading means more frozen enemies, for longer time!";
							
			Upgrades[2] = "Click on the screen to generate a powerful lightning bolt and destroy your enemies.\n\n"+
							"Tip: Tap quickly to generate more rays!\n\n"+
							"Upgrading means more damage and more time!";
							
			Upgrades[3] = "Click and drag the mouse over the enemies. "+
							"Each enemy will burn for a few seconds and receive great damage.\n\n"+
							"Upgrading means more damage and more time!";
							
			Upgrades[4] = "Create a black hole in the middle of the screen that will absorb all enemies within its range. "+
							"You can also drag enemies towards it.\n"+
							"Tip: Not effective against sub-bosses and final bosses.\n"+
							"Upgrade to increase the time the black hole is casted.";
							
			Upgrades[5] = "Heal your damaged Magic Castle and avoid getting it destroyed.\n\n"+
							"Tip: The stars you earn after completing a level depend on the remaining life of the castle.\n\n"+
							"Upgrade to increase the HP you can heal!";
			
			// Shorter form with no tip: one sentence, a blank line, then an "Upgrade:" line.
			// Entries 6 to 11 follow it.
			Upgrades[6] = "Make your castle resist more hits by making it stronger.\n\n"+
							"Upgrade: More defense.";
			
			Upgrades[7] = "Increase the amount of mana with which you start each battle.\n\n"+
							"Upgrade: More initial Mana.";
			
			Upgrades[8] = "Increase the amount of fruits with which you start each battle.\n\n"+
							"Upgrade: More initial fruit.";
							
			Upgrades[9] = "Increase the speed at which mana restores\n\n"+
							"Upgrade: More regeneration per second.";
			
			Upgrades[10] = "Makes blue spot's magic stronger, giving a wider range to the hero you place on it.\n\n"+
							"Upgrade: More range.";
							
			Upgrades[11] = "Makes red spot's magic stronger, increasing the attack power of the hero you place on it.\n\n"+
							"Upgrade: More power.";
							
			// Index 12, the last of the 13 slots, puts its \n\n at the start of the second
			// fragment instead of the end of the first.
			Upgrades[12] ="Increase the chance of an enemy dropping fruit when defeated." +
							"\n\nUpgrade: More random range.";
							
		// Eight slots, one per hero, in the same order as NombreAvatars. Index 4 is the penguin
		// entry, matching NombreAvatars[4].
		Heroes = new string[8];
		
			// Each biography ends with an "Attack:" line and then a "Wild Skill:" line, separated
			// by \n.
			Heroes[0] = "His bravery and honour made him the undisputable leader of the heroes," +
							"\nand also a legend. \n" +
							"He possesses a powerful magic sword with which he can attack his enemies at a distance.\n" +
							"Attack: Sword slice \n" +
							"Wild Skill: Critical damage to enemy within his range.";
			
			Heroes[1] = "He always has the right joke for the right moment. " +
							"This isn't his best quality, though; " +
							"thanks to his sharp sight and quick reflexes he can shoot arrows " +
							"without missing, ever.\n" +
							"Attack: Arrow Strike  \n" +
							"Wild Skill: He shoots arrows to up to 5 enemies in the blink of an eye";
			
			Heroes[2] = "The braniac of the group. He doesn't look very threatening at first sight, " +
							"but he makes up in brains for what he doesn't have in muscles. " +
							"He shoots bullets from a bazooka made by himself.\n" +
							"Attack: Cannon Ball + Splash Damage \n"+
							"Wild Skill: When the bullet from the bazooka explodes, it produces 4 simultaneous explosions";
			
			Heroes[3] = "He's always hungry and waiting for a prey. Luckily his favourite food are monsters. " +
							"His bite inflicts Poisoned Condition, reducing his enemies' life.\n" +
							"Attack: Venom Bite. + Poison condition \n" +
							"Wild Skill: Produces a poison explosion, affecting nearby enemies.";
			
			Heroes[4] = "The strategist of the heroes. The penguin's philosophy is to take things with " +
							"calm to obtain victory. " +
							"His ice attack diminishes his enemy's speed for a couple of seconds.\n" +
							"Attack: Slow + Splash Damage \n" +
							"Wild Skill: He instantly freezes his enemy. Touch the enemy to shatter him before the ice melts.";
			
			Heroes[5] = "She has never been seen on surface, but when she found out there would be " +
							"Tritons in the battle she moved to firm land in an instant.\n" +
							"Her electric discharges are impossible to escape. \n" +
							"Attack: Lightning Bolt \n" +
							"Wild Skill: Super bolt that can damage up to 3 enemies within his range.";
			
			Heroes[6] = "He has no sense of humor and doesn't like to commit mistakes, " +
							"so if you're in his team you better follow his rules or you'll suffer the consequences. " +
							"He throws fireballs that will scorch their enemies.\n" +
							"Attack: Fire Ball + After burn \n" +
							"Wild Skill: He throws a fireball that will damage all nearby enemies.";
			
			// Index 7, the last hero, pairs with NombreAvatars[7] and the Omega Beam summary in
			// InfoAvatars[7].
			Heroes[7] = "He's a bit...immature, and a bit...stupid, but without a doubt he's the most powerful hero of all. " +
							"He shoots a ray of energy that will destroy all enemies that are in it's path.\n" +
							"Attack: Energy Beam + Linear Damage \n" +
							"Wild Skill: Energy Beam x3. No more words needed!";
			
		
		
		// 18 slots, readable at indices 0 to 17.
		Enemies = new string[18];
		
				// Entries 0 to 12 describe ordinary enemy kinds; later entries describe bosses
				// named in the map descriptions. For example, Enemies[13] and Descripcion[7] both
				// tell of the Powerful Yeti's ice prison.
				Enemies[0] = "Small hairy dwarves with a big inferiority complex. " +
								"They wear strange pointy hats to appear taller than they really are, " +
								"but they fool no one.";
				
				Enemies[1] = "Small winged creatures who use their magic to always get what they want. " +
								"Fairies are the self-proclaimed prettiest creatures of the kingdom, " +
								"and its better not to say otherwise.";
				
				Enemies[2] = "At first sight their fancy clothes, upright posture and pointy shoes give the impression of " +
								"them being civilized beings, but Goblins are far from it. They have the habit of stealing all sorts of things, " +
								"even if they don't need them, just for fun.";
				
				Enemies[3] = "They are the faithful soldiers of the Dark King. " +
								"Devote much time to study the enemy and develop " +
								"complicated strategies of war. However most of their plans end in complete failure.";
				
				Enemies[4] = "Strange creatures with frog skin and fish smell. " +
								"They can stay hours hidden underwater, completely immobile, waiting for the right moment to " +
								"attack their victims.";
				
				Enemies[5] = "The Dark King's loyal soldiers. " +
								"They use a lot of their time studying the enemy and " +
								"elaborating complicated war strategies. " +
								"Anyhow, most of their plans fail completely.";
				
				Enemies[6] = "Ancestral walking trees with great wisdom but a bad temper. " +
								"They hate fire, axes, woodpeckers and specially termites. Well, " +
								"actually they hate almost everything that doesn't have wood instead of bones.";
				
				Enemies[7] = "They didn't arrive with the Dark King's army; they have always been here.\n" +
								"They dig deep tunnels to live underground because they hate daylight.\n" +
								"The Dark King promised them to bring darkness to this world, " +
								"so they can return aboveground.";
				
				Enemies[8] = "Huge stone creatures invulnerable to most attacks. " +
								"Still nobody knows how to defeat them, and when they appear in a village " +
								"its inhabitants just flee and build another as far away as the can.";
				
				Enemies[9] = "Feral beasts with huge horns, which inhabit and protect endless labyrinths. " +
								"It's not really hard to get out of a labyrinth, but if you encounter a " +
								"Minotaur on your way it's probably the last thing you'll see.";
				
				Enemies[10] = "He is the most fearsome creatures of the 7 seas. His scales are strong as steel " +
								"and his trident can pierce through rock.\n" +
								"He doesn't like the surface, so if you see one you better " +
								"get out of their way.";
				
				Enemies[11] = "The latest in Orc steam technology. This wooden tank hides in its interior a small bunch of soldiers ready for attack. " +
								"The first version had pedals, but it was always too hard to find someone to volunteer for that job.";
				
				Enemies[12] = "They're really big and strong, yet they have the " +
								"reputation of being the dumbest creatures of all. There's one thing they do know how to do right; eat. \n" +
								"They have a fierce appetite, and can rip and devour a whole tree in a matter of seconds. ";
				
				Enemies[13] = "The Dark King isn't the only monster that has tried to conquer the world. " +
								"Many years ago the Powerful Yeti tried to freeze the whole planet, " +
								"but his plan failed and he was locked in an ice prison.";
				
				Enemies[14] = "Have you ever seen a cow flying? Then you don't the power of a Gryphon. \n" +
								"His bird half makes him a responsible and caring father, " +
								"but his feline half makes him a fearsome and merciless beast. " +
								"If you approach his nest you'll suffer horrible consequences.";
				
				Enemies[15] = "He lives in a cave near a volcano, where he hides the treasure he has accumulated through " +
								"hundreds of years. Many have tried to steal his gold but they all end up carbonized " +
								"or devoured. Anyways, who would think of stealing from a creature that breathes fire and sleeps in lava?";
				
				Enemies[16] = "Genius, superior, charismatic and even beautiful is how this monster refers to himself, but " +
								"the truth is completely the opposite.\n" +
								" His greatest ambition is to destroy the magic castles and " +
								"possess the mana source, to become invincible and conquer the world.";
				
				// Indices 16 and 17 both describe the Dark King, the second as his transformed
				// form, so this boss has two entries.
				Enemies[17] = "If you thought only the good guys had their Wild Side then you're wrong!\n" +
								"The Dark King can transform into a colossal and horrible creature able to defeat any army with its claws.";	
				
				
				
				// Eight slots with the same index as Heroes. Index 4 ends with "Freeze time: "
				// where the other seven end with "Attack: ".
				InfoAvatars = new string[8];
				
					// Every entry is three lines split by \n: normal ability, wild ability, then
					// the open label.
					InfoAvatars[0] ="Normal Ability: Sword Slice \nWild Ability: Critical Hit \nAttack: ";
					InfoAvatars[1] ="Normal Ability: Arrow Strike \nWild Ability: Multi Target \nAttack: ";
					InfoAvatars[2] ="Normal Ability: Cannon Ball + Splash Damage \nWild Ability: Cluster Bomb \nAttack: ";
					InfoAvatars[3] ="Normal Ability: Venon Bite + Poison\nWild Ability: Poison explosion \nAttack: ";
					InfoAvatars[4] ="Normal Ability: Freeze + Splash Damage \nWild Ability: Instant Ice \nFreeze time: ";
					InfoAvatars[5] ="Normal Ability: Lightning Bolt \nWild Ability: Electric Shock \nAttack: ";
					InfoAvatars[6] ="Normal Ability: Fire Ball + After Burn \nWild Ability: Magma Blast \nAttack: ";
					InfoAvatars[7] ="Normal Ability: Energy Beam + Line Damage \nWild Ability: Omega Beam \nAttack: ";
			
				
			// Eight slots, matching Heroes and InfoAvatars by index.
			NombreAvatars = new string[8];
			
					NombreAvatars[0] = "Dog";
					NombreAvatars[1] = "Cat";
					NombreAvatars[2] = "Tortoise";
					NombreAvatars[3] = "Snake";
					NombreAvatars[4] = "Penguin";
					NombreAvatars[5] = "Abyssal";
					NombreAvatars[6] = "Salamander";
					NombreAvatars[7] = "Dragon";
				
	}
	
	
}
