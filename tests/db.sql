create table customers (id int primary key, name varchar(50) not null);
create table orders (id int primary key, customer_id int not null references customers(id), amount numeric(10,2));
insert into customers values (1, 'Ann'), (2, 'Bob');
insert into orders values (10, 1, 5.50);
create procedure add_customer(p_id int, p_name varchar) language sql as $$ insert into customers values (p_id, p_name) $$;
