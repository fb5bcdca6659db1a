/*
 * Keeps one shared queue of avatar descriptions so that callers can take an avatar without waiting
 * for one to be built. PregenerateDescriptions tops the queue up with random descriptions.
 * GrabFriendDescriptions fills it from the friends of signed-in gamers, then pads it with random
 * ones up to a minimum. FetchDescription takes from the front of the queue and falls back to a new
 * random description when nothing suitable is queued, and InsertDescription puts one back at the
 * end. The queue is static and has no locking, so every caller shares it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using System;
using System.Collections.Generic;
using Quasar.Meshes.SkinnedBodies;
using Quasar.Global;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.XBLIG.Game;

namespace Quasar.GameUtils.XBLIG.Avatar
{
    public static class AvatarDescriptionManager
    {
        /// <summary>
        /// The initial capacity of 4 is only a starting size; the queue grows as entries are added.
        /// </summary>
        static Queue<AvatarDescription> descriptions = new Queue<AvatarDescription>(4);

        public static void PregenerateDescriptions(int neededDescriptions)
        {
            // Adds only what is missing: with 5 queued and 3 needed, nothing is added; with 1
            // queued and 3 needed, 2 random descriptions are added.
            for (int count = descriptions.Count; count < neededDescriptions; count++)
                descriptions.Enqueue(AvatarDescription.CreateRandom());
        }

        public static void GrabFriendDescriptions(int minDescriptions, int maxDescriptions)
        {
            // Counts only the friend descriptions added in this call, across all gamers, so
            // maxDescriptions limits this call's additions rather than the queue size.
            int count = 0;

            foreach(ISignedInGamer g in PlatformInterface.Instance.Gamers)
            {
                if (g.IsSignedInToService)
                {
                    // An exception stops the remaining friends of this gamer only; descriptions
                    // already enqueued stay, and the loop goes on with the next gamer.
                    try
                    {
                        List<IFriendGamer> friends = new List<IFriendGamer>(g.GetFriends()); 
                        GameMath.Shuffle<IFriendGamer>(friends); // avoid same avatar generation during Intro!
                        foreach (IFriendGamer f in friends)
                        {
                            XBLIGFriendGamer xbligFriend = f as XBLIGFriendGamer;
                            if (xbligFriend != null)
                            {
                                IAsyncResult result = AvatarDescription.BeginGetFromGamer(xbligFriend.Gamer, null, xbligFriend);
                                // Blocks the calling thread until this friend's description
                                // arrives, so the friends are fetched one at a time.
                                result.AsyncWaitHandle.WaitOne();
                                AvatarDescription description = AvatarDescription.EndGetFromGamer(result);
                                descriptions.Enqueue(description);
                                count++;
                                if (count >= maxDescriptions) break;
                            }
                        }
                    }
                    catch (Exception) { }
                }
                // The break inside the friends loop only leaves that loop; this one stops visiting
                // further gamers once the limit is reached.
                if (count >= maxDescriptions) break;
            }

            // Counts everything in the queue, including earlier entries: with 1 already queued, 2
            // friends added and a minimum of 5, 2 random descriptions are added.
            for(int queued = descriptions.Count; queued < minDescriptions; queued++)
                descriptions.Enqueue(AvatarDescription.CreateRandom());
        }

        public static AvatarDescription FetchDescription(bool isMale)
        {
            // Rotates through the queue once, moving each description of the wrong body type to
            // the back. After a full miss, the queue is back in its original order; after a hit,
            // the skipped entries now sit behind the rest.
            for (int i = descriptions.Count - 1; i >= 0; i--)
            {
                AvatarDescription d = descriptions.Dequeue();
                if (d.BodyType == (isMale ? AvatarBodyType.Male : AvatarBodyType.Female))
                    return d;
                else
                    descriptions.Enqueue(d);
            }
            // The queue is left untouched here; the fresh random description has the requested
            // body type.
            return AvatarDescription.CreateRandom(isMale ? AvatarBodyType.Male : AvatarBodyType.Female);
        }

        public static AvatarDescription FetchDescription()
        {
            // No body type filter applies here; the oldest queued description is returned.
            if (descriptions.Count > 0)
                return descriptions.Dequeue();
            else
                return AvatarDescription.CreateRandom();
        }

        public static void InsertDescription(AvatarDescription description)
        {
            descriptions.Enqueue(description);
        }
    }
}
