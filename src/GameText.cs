/*
 * Holds all mission briefing text in one static two-dimensional array that any script can read
 * through the class name.
 */
using UnityEngine;

public class GameText : MonoBehaviour {

    /// <summary>
    /// The array has 11 rows and 4 columns. Row 0 only holds the labels "0" to "3", and column 0 of
    /// every other row holds the placeholder "Indice 0". Rows 1 to 10 are each one mission told in
    /// three consecutive briefings, in columns 1 to 3. So gameText[1, 2] is the second briefing of
    /// the first mission. Indexing from 1 skips both placeholders. A row above 10 or a column above
    /// 3 throws IndexOutOfRangeException. The array is public and mutable, so a write from anywhere
    /// changes the text for every reader.
    /// </summary>
    public static string[,] gameText = new string[11, 4] { 
        {"0","1","2","3"}, 
        {"Indice 0","We'll start off with a simple task. I need a driver for tonight's job, so make sure you don't scratch my car as you take me to the lost warehouse. Let's go!","Driving is easy. Now hop on these special packages and let's take them to our client.","That was good, but the police spotted us. Now we need to go back home. Fast!"},
        {"Indice 0","Help me deliver some stuff to the mayor's office. Top secret job! Let's go to the city-hall.","The mayor needs more of this, so we have to return home and collect more packages.","The mayor is waiting at the back entrance, so make sure you return to the city-hall through the back alleys."},
        {"Indice 0","Now, a real mission for you. Take our trailer truck and go fetch the luxury car I was waiting to arrive down at the station. ","Good, now bring it to the warehouse so we can customize it into nonrecognition.","You delivered the car alright. But now  you have to take the big truck and deliver it to Lucciano, down the street. He needs it later."},
        {"Indice 0","Boy, I heard you scratched  the fancy car you snatched. You need to drive it to our local mechanic and fix it.","Now that you fixed it, take it carefully to the warehouse to load it up.","Great. Now bring it to my secret hide-out, I will need it here later, as well as its load."},
        {"Indice 0","An old friend betrayed us and didn't pay for his merchandise. Let's go to his place down the street and see about it. Load up some more packages on our way there.","Let's drive! Fast! The police was waiting for us at his place and is now on our tale. Let's loose them till we reach the town's bridge.","Now that the police left, let's go back to that traitor's place and make justice!"},
        {"Indice 0","We have some business to take care of downtown, near the city school. Let's go but be careful.","See those packages? Load them up and let's split. Tony is waiting for us at the end of this neighborhood.","Leave the packages for Tony and drive the car to the nearest hideout."},
        {"Indice 0","Tonight's mission is of high importance.  Load up this ambulance and let's go to the park downtown. We won't be noticed!","The police is on our tail and I am wounded. Take me to the hospital at once and loose the police!","I need rest. Take me home, but leave the packages here, stashed. We'll come for them later. "},
        {"Indice 0","I need you collect money from friends across the street and deliver them back home. Do it fast and sleek.","Now take the money and deliver it to my brother just outside the city. He lives in a bad neighborhood where police is always on the watch!","Hurry home, the police spotted you!"},
        {"Indice 0","These meddling cops are a pest. Steal their car and drive it off to our custom warehouse near the hospital.","Great job! Now let's do some dirty jobs with it. Load it up with the goods we left behind when I was wounded, and deliver them to Steffani. He requested them a while ago.","Steffani gave you in exchange some laundry money. Drive it back to the police station and abandon it there."},
        {"Indice 0","A rival familia took something important from us. Take my fancy car from the hide-out and pay them a visit!","Steel the merchandise, load it up and take off as fast as you can. Seek the nearest warehouse to make the car vanish.","Now you can return  home, but do it fast or the police will spot you!"}
        };
}
