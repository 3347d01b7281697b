using Newtonsoft.Json.Linq;

public partial class NPC
{
    // appends a root's nodes to messages and returns the index of its first node
    private int convertDialogueNode(JArray nodes)
    {
        int rootIndex = messages.Count;
        foreach (JToken token in nodes)
        {
            if (!(token is JObject))
            {
                throw new DialogueJSONException("dialogue nodes must be objects");
            }
            JObject node = (JObject) token;

            //a string skipToIndex names another root, resolved once all roots are read
            bool skipsToRoot = node["skipToIndex"]?.Type == JTokenType.String;
            if (skipsToRoot)
            {
                dialogueNodeRootsTodo[messages.Count] = (string) node["skipToIndex"];
                node.Remove("skipToIndex");
            }

            //indexes in the file count from the root's first node
            DialogueNode dialogueNode = node.ToObject<DialogueNode>();
            if (!skipsToRoot)
            {
                dialogueNode.skipToIndex += rootIndex;
            }
            foreach (PlayerResponse response in dialogueNode.playerResponses)
            {
                response.nextNodeIndex += rootIndex;
            }
            messages.Add(dialogueNode);
        }
        return rootIndex;
    }
}
