<%@ WebService Language="C#" Class="ALServices.ALFileSystemWS" %>
