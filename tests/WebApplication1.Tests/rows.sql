insert into Region values ('South'), ('North');
insert into RecipientMessage values ('Hi'), ('Bye');
